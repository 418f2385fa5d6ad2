using System;

namespace Mivolin.Application.Common.Interfaces
{
    /// <summary>
    /// The server clock, written into the analytics snippets.
    /// </summary>
    public interface IDateTimeService
    {
        DateTime Now { get; }
    }
}
