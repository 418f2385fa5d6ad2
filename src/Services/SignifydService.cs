/*
 * Builds the Signifyd data for the current request from the configured switch, a session id from
 * the session manager and the current user's account id and email hash. The session manager may
 * add a cookie to the response while this runs.
 */
using Mivolin.Application.Common.Interfaces;
using Mivolin.AspNetCore.Extensions;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;
using Microsoft.Extensions.Options;

namespace Mivolin.Pages.Services;

public class SignifydService : ISignifydService
{
  private readonly ICurrentUserService currentUserService;
  private readonly ISignifydSessionManager sessionManager;
  private readonly SignifydOptions options;

  public SignifydService(
      ISignifydSessionManager sessionManager,
      ICurrentUserService currentUserService,
      IOptions<SignifydOptions> options)
  {
    this.sessionManager = sessionManager;
    this.currentUserService = currentUserService;
    this.options = options.Value;
  }

  public SignifydModel GetModel()
  {
    // All four values are gathered on every call, even when AllowSignifyd is false, so each call
    // can still set the session cookie.
    return new SignifydModel
    {
      AllowSignifyd = options.AllowSignifyd,
      SessionId = sessionManager.GetSessionId(),
      AccountId = currentUserService.User.AccountId().ToString(),
      SHA1EmailHash = currentUserService.User.EmailSHA1Hash()
    };
  }
}
