/*
 * Declares reading a manifest of named entries, each holding script and style lists, and turning
 * one entry's list into links, either chosen by a getter or fixed to styles or scripts.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface IEntrypointsLoader
{
    Task<EntryPointsModel> LoadAsync(string? basePath);

    Task<FrontendLinksModel> LoadFilesAsync
        (
            string? basePath,
            string? entryPointName,
            string hRefBasePath,
            Func<EntryPoint, IList<string>> getter
        );

    Task<FrontendLinksModel> LoadStylesAsync(string? basePath, string? entryPointName, string hRefBasePath);
    Task<FrontendLinksModel> LoadScriptsAsync(string? basePath, string? entryPointName, string hRefBasePath);
}
