/*
 * One manifest entry: lists of script and style paths, empty by default.
 */
namespace Mivolin.Pages.Models;

public class EntryPoint
{
    public IList<string> Js { get; set; } = new List<string>();
    public IList<string> Css { get; set; } = new List<string>();
}
