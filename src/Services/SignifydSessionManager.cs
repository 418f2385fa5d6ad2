/*
 * Keeps one session id per browser in a cookie named by options. GetSessionId returns the
 * request's cookie when it holds a non-empty value. Otherwise it makes a new GUID, appends it as a
 * response cookie and returns it. Both paths need a current HttpContext.
 */
using Mivolin.Pages.Interfaces;
using Mivolin.Application.Common.Interfaces;
using Mivolin.Pages.Options;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Http;

namespace Mivolin.Pages.Services;

public sealed class SignifydSessionManager : ISignifydSessionManager
{
  private readonly IHttpContextAccessor httpContextAccessor;
  private readonly IDateTimeOffsetService dateTimeOffsetService;
  private readonly SignifydOptions options;
  private readonly IGuidService guidService;

  public SignifydSessionManager(
      IDateTimeOffsetService dateTimeOffsetService,
      IHttpContextAccessor httpContextAccessor,
      IOptions<SignifydOptions> options,
      IGuidService guidService)
  {
    this.dateTimeOffsetService = dateTimeOffsetService;
    this.httpContextAccessor = httpContextAccessor;
    this.options = options.Value;
    this.guidService = guidService;
  }

  public string GetSessionId()
  {
    // An empty cookie counts as missing, so it is replaced with a fresh id.
    if (HasCookiesValue())
      return httpContextAccessor.HttpContext.Request.Cookies[options.CookieName] ?? string.Empty;

    var sessionId = guidService.NewGuid().ToString();
    // Expiry is the date service's maximum value; with HttpOnly off, page scripts can read the
    // cookie.
    var cookieOptions = new CookieOptions
    {
      Expires = dateTimeOffsetService.MaxValue,
      Secure = true,
      IsEssential = true,
      HttpOnly = false
    };

    // This must run before the response starts, since headers can't change after that.
    httpContextAccessor.HttpContext.Response.Cookies.Append(options.CookieName, sessionId, cookieOptions);
    return sessionId;
  }

  private bool HasCookiesValue()
  {
    bool result = httpContextAccessor.HttpContext.Request.Cookies.TryGetValue(options.CookieName, out string? value);

    return result && value?.Length > 0;
  }
}
