/*
 * Configured Typekit switch, off by default, and script source.
 */
namespace Mivolin.Pages.Options;

public class TypekitOptions
{
    public bool AllowTypekit { get; set; } = false;
    public string Src { get; set; } = null!;
}
