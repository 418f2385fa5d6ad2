/*
 * Configured Criteo switch, off unless settings turn it on.
 */
namespace Mivolin.Pages.Options;

public class CriteoOptions
{
    public bool AllowCriteo { get; set; } = false;
}
