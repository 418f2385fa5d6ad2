/*
 * A record pairing a base path for links with the files under it.
 */
namespace Mivolin.Pages.Models;

public record FrontendLinksModel
{
    public string BasePath { get; init; } = null!;
    public IList<string> Files { get; init; } = null!;
}
