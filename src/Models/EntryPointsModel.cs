/*
 * Maps entry names to entries, ignoring case, where an unknown name reads as null instead of
 * throwing.
 */
namespace Mivolin.Pages.Models;

public sealed class EntryPointsModel : Dictionary<string, EntryPoint?>
{
    public EntryPointsModel()
        : base(StringComparer.OrdinalIgnoreCase)
    { }

    public new EntryPoint? this[string key]
        => TryGetValue(key, out var results) ? results : null;
}
