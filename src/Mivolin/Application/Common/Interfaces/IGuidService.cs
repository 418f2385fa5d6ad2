using System;

namespace Mivolin.Application.Common.Interfaces
{
    /// <summary>
    /// Issues new ids, such as the fraud-screening session id.
    /// </summary>
    public interface IGuidService
    {
        Guid NewGuid();
    }
}
