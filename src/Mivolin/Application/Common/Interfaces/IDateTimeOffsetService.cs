using System;

namespace Mivolin.Application.Common.Interfaces
{
    /// <summary>
    /// Offset dates for cookie expiry.
    /// </summary>
    public interface IDateTimeOffsetService
    {
        DateTimeOffset MaxValue { get; }
    }
}
