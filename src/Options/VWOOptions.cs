/*
 * Configured VWO settings, matching VWOModel field for field: a switch on by default, account,
 * version, two tolerances, two flags and a hide element.
 */
namespace Mivolin.Pages.Options;

public class VWOOptions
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
