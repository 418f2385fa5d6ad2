/*
 * Tag manager page data: a switch that starts true, two identifiers that start empty, and server
 * time.
 */
namespace Mivolin.Pages.Models;

public class GTMModel
{
  public bool AllowGTM { get; set; } = true;
  public string GTM { get; set; } = string.Empty;
  public string GA4 { get; set; } = string.Empty;
  public DateTime ServerTime { get; set; }
}
