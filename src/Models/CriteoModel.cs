/*
 * Criteo page data: a switch that starts true and an optional email hash.
 */
namespace Mivolin.Pages.Models;

public class CriteoModel
{
    public bool AllowCriteo { get; set; } = true;
    public string? EmailHash { get; set; } = null;
}
