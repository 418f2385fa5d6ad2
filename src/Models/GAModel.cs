/*
 * Google Analytics page data: a switch that starts true, a token and server time.
 */
namespace Mivolin.Pages.Models;

public class GAModel
{
  public bool AllowGA { get; set; } = true;
  public string GAToken { get; set; } = null!;
  public DateTime ServerTime { get; set; }
}
