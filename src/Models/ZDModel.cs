/*
 * ZD page data: a switch that starts true and a key.
 */
namespace Mivolin.Pages.Models;

public class ZDModel
{
    public bool AllowZD { get; set; } = true;
    public string Key { get; set; } = null!;
}
