/*
 * Configured tag manager switch, on by default, and two identifiers that start empty.
 */
namespace Mivolin.Pages.Options;

public sealed class GTMOptions
{
  public bool AllowGTM { get; set; } = true;
  public string GTM { get; set; } = string.Empty;
  public string GA4 { get; set; } = string.Empty;
}
