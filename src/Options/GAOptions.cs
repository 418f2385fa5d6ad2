/*
 * Configured Google Analytics switch, on by default, and token.
 */
namespace Mivolin.Pages.Options;

public class GAOptions
{
  public bool AllowGA { get; set; } = true;
  public string GAToken { get; set; } = null!;
}
