/*
 * Looks up webpack chunk lists in a remote JSON manifest that maps app names to js and css lists.
 * GetScriptsAsync and GetStylesAsync fix the type and call GetChunksAsync. That method resolves
 * the manifest URI, fetches it through the static data loader and parses it. It keeps the parse
 * task per URI in this instance's dictionary.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using Mivolin.Application.Common.Options;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Microsoft.Extensions.Options;

namespace Mivolin.Pages.Services;

public sealed class WebpackDataLoader : IWebpackDataLoader
{
    private static readonly string Js = "js";
    private static readonly string Css = "css";

    private readonly WebpackEntrypointLoaderOptions options;
    private readonly IStaticDataLoader staticDataLoader;
    private readonly ConcurrentDictionary<Uri, Task<Dictionary<string, WebpackEntrypointModel>>> cache = new();

    public WebpackDataLoader(IOptions<WebpackEntrypointLoaderOptions> options, IStaticDataLoader staticDataLoader)
    {
        this.options = options.Value;
        this.staticDataLoader = staticDataLoader;
    }

    public async Task<string[]> GetChunksAsync(string? appName, string type, string? entrypointName)
    {
        // The name is resolved relative to the root, e.g. a root ending in /app/ with name
        // manifest.json gives /app/manifest.json; a root without the trailing slash would have app
        // replaced.
        Uri uri = new(options.EntrypointRootUri, entrypointName ?? options.EntrypointName);
        // The stored task is reused by every later call for this URI, so the manifest is fetched
        // and parsed only once; concurrent first callers may each start a fetch, but only one task
        // is kept.
        var data = await cache.GetOrAdd(uri, async _ => 
            JsonSerializer.Deserialize<Dictionary<string, WebpackEntrypointModel>>
                (
                    await staticDataLoader.GetAsync(uri)
                )!
        );

        // The dictionary uses the default comparer, so app names must match the manifest keys
        // exactly; a missing app throws.
        if (data.TryGetValue(appName ?? options.AppName, out WebpackEntrypointModel? entry))
        {
            return entry.GetChunks(type);
        }
        throw new InvalidOperationException($"App {appName} not found in {entrypointName}");
    }

    public Task<string[]> GetScriptsAsync(string? appName, string? entrypointName)
    {
        return GetChunksAsync(appName, Js, entrypointName);
    }

    public Task<string[]> GetStylesAsync(string? appName, string? entrypointName)
    {
        return GetChunksAsync(appName, Css, entrypointName);
    }
}
