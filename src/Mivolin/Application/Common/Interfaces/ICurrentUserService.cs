using System.Security.Claims;

namespace Mivolin.Application.Common.Interfaces
{
    /// <summary>
    /// The user of the current request.
    /// </summary>
    public interface ICurrentUserService
    {
        ClaimsPrincipal User { get; }
    }
}
