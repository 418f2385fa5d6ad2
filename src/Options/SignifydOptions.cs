/*
 * Configured Signifyd switch, on by default, and the session cookie name.
 */
namespace Mivolin.Pages.Options;

public class SignifydOptions
{
  public bool AllowSignifyd { get; set; } = true;
  public string CookieName { get; set; } = null!;
}
