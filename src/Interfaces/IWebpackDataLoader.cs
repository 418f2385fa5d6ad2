/*
 * Declares chunk list lookups by app and entry name; scripts and styles are fixed chunk types.
 */
namespace Mivolin.Pages.Interfaces;

public interface IWebpackDataLoader
{
    Task<string[]> GetChunksAsync(string? appName, string type, string? entrypointName);
    Task<string[]> GetScriptsAsync(string? appName, string? entrypointName);
    Task<string[]> GetStylesAsync(string? appName, string? entrypointName);
}
