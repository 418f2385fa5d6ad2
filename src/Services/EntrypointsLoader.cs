/*
 * Reads a JSON manifest of named entries from a folder under the web root and turns one entry's
 * script or style list into links. LoadStylesAsync and LoadScriptsAsync pass a getter to
 * LoadFilesAsync, which fills missing arguments from options, calls LoadAsync and applies the
 * getter to the chosen entry. LoadAsync builds the file path and, outside development, keeps the
 * parsed manifest in the shared memory cache keyed by that path. In development it rereads and
 * reparses the file on every call.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Options;
using Mivolin.Pages.Models;
using Newtonsoft.Json;

namespace Mivolin.Pages.Services;

public class EntrypointsLoader : IEntrypointsLoader
{
    private readonly IMemoryCache cache;
    private readonly EntrypointsLoaderOptions options;
    private readonly IWebHostEnvironment environment;

    public EntrypointsLoader(
        IWebHostEnvironment environment,
        IMemoryCache cache,
        IOptions<EntrypointsLoaderOptions> options)
    {
        this.environment = environment;
        this.cache = cache;
        this.options = options.Value;
    }

    public async Task<EntryPointsModel> LoadAsync(string? basePath)
    {
        basePath ??= options.BasePath;

        // The host's web root wins and the configured one is used only when the host reports none;
        // e.g. root /srv/www, folder dist and file entrypoints.json combine to
        // /srv/www/dist/entrypoints.json.
        string webRootPath = string.IsNullOrEmpty(environment.WebRootPath) ? options.WebRootPath : environment.WebRootPath;
        string path = Path.Combine(webRootPath, basePath, options.EntrypointsFileName);

        try
        {
            if (!environment.IsDevelopment())
            {
                // No expiry is set on the entry, so a changed manifest is seen only after a
                // restart or an eviction.
                return await cache.GetOrCreateAsync(path, async e => await GetEntryPoints(path));
            }

            // always reload in dev environments
            return await GetEntryPoints(path);
        }
        catch (Exception ex)
        {
            // Read and parse errors, in any environment, surface as this one exception type
            // carrying the full path.
            throw new InvalidOperationException($"Something went wrong while accessing path '{path}'", ex);
        }
    }

    public async Task<FrontendLinksModel> LoadFilesAsync
        (
            string? basePath,
            string? entryPointName,
            string hRefBasePath,
            Func<EntryPoint, IList<string>> getter
        )
    {
        // Only null falls back to options; an empty string is kept as given.
        entryPointName ??= options.EntryPointName;
        basePath ??= options.BasePath;

        EntryPointsModel entries = await LoadAsync(basePath);
        // The indexer yields null for an unknown name, which then gives no files.
        EntryPoint? entryPoint = entries[entryPointName];

        // An empty hRefBasePath makes links use the manifest folder; an unknown entry hands the
        // getter a fresh empty entry, so Files comes out empty.
        return new FrontendLinksModel
        {
            BasePath = !string.IsNullOrEmpty(hRefBasePath) ? hRefBasePath : basePath,
            Files = getter(entryPoint ?? new EntryPoint()),
        };
    }

    public Task<FrontendLinksModel> LoadStylesAsync(string? basePath, string? entryPointName, string hRefBasePath)
    {
        return LoadFilesAsync(basePath, entryPointName, hRefBasePath, e => e.Css);
    }

    public Task<FrontendLinksModel> LoadScriptsAsync(string? basePath, string? entryPointName, string hRefBasePath)
    {
        return LoadFilesAsync(basePath, entryPointName, hRefBasePath, e => e.Js);
    }

    /// <summary>
    /// Newtonsoft builds the dictionary through its parameterless constructor, so keys stay
    /// case-insensitive, and an entry missing js or css keeps its empty list.
    /// </summary>
    private static async Task<EntryPointsModel> GetEntryPoints(string path)
    {
        var file = await File.ReadAllTextAsync(path);
        return JsonConvert.DeserializeObject<EntryPointsModel>(file);
    }
}
