/*
 * Configured ZD switch, on by default, and key.
 */
namespace Mivolin.Pages.Options;

public class ZDOptions
{
    public bool AllowZD { get; set; } = true;
    public string Key { get; set; } = null!;
}
