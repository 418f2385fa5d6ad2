/*
 * Settings for the manifest loader: a fallback web root, the default folder and entry name, and
 * the manifest file name.
 */
namespace Mivolin.Pages.Options;

public class EntrypointsLoaderOptions
{
    public string WebRootPath { get; set; } = null!;
    public string BasePath { get; set; } = null!;
    public string EntryPointName { get; set; } = null!;
    public string EntrypointsFileName { get; set; } = null!;
}
