/*
 * Hands out the principal of the request being handled, read through the HTTP context accessor at
 * each access rather than stored.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Mivolin.Application.Common.Interfaces;

namespace Mivolin.Pages.Services;

/// <summary>
/// The user of the request being handled.
/// </summary>
public sealed class CurrentUserService : ICurrentUserService
{
    private readonly IHttpContextAccessor httpContextAccessor;

    public CurrentUserService(IHttpContextAccessor httpContextAccessor)
    {
        this.httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// Needs a request in progress: with no HttpContext the null-forgiving access throws instead of
    /// returning an empty user.
    /// </summary>
    public ClaimsPrincipal User => httpContextAccessor.HttpContext!.User;
}
