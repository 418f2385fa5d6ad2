/*
 * VWO page data, matching VWOOptions field for field: a switch that starts true, account, version,
 * two tolerances, two flags and a hide element.
 */
namespace Mivolin.Pages.Models;

public class VWOModel
{
    public bool AllowVWO { get; set; } = true;
    public int AccountId { get; set; }
    public string Version { get; set; } = null!;
    public int SettingsTolerance { get; set; }
    public int LibraryTolerance { get; set; }
    public bool UseExistingJquery { get; set; }
    public int IsSpa { get; set; }
    public string HideElement { get; set; } = null!;
}
