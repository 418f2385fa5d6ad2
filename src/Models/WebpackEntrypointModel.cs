/*
 * One webpack manifest entry, read from the JSON keys js and css, with a lookup that picks a list
 * by type.
 */
using System.Text.Json.Serialization;

namespace Mivolin.Pages.Models;

public sealed class WebpackEntrypointModel
{
    [JsonPropertyName("js")]
    public string[] Js { get; set; } = Array.Empty<string>();

    [JsonPropertyName("css")]
    public string[] Css { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Matching is exact and case-sensitive, so only "js" or "css" select a list; any other value,
    /// null included, gives an empty array.
    /// </summary>
    public string[] GetChunks(string? type)
    {
        return type switch
        {
            "js" => Js,
            "css" => Css,
            _ => Array.Empty<string>(),
        };
    }
}
