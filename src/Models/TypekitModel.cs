/*
 * Typekit page data: a switch that starts false and a script source.
 */
namespace Mivolin.Pages.Models;

public class TypekitModel
{
    public bool AllowTypekit { get; set; }
    public string Src { get; set; } = null!;
}
