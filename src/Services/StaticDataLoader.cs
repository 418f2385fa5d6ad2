using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Headers;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Services;

public sealed record CacheItem(string Data, string ETag);

/// <summary>
/// Fetches remote text and keeps one result per URI for the life of the instance, revalidating with
/// ETags.
/// </summary>
public sealed class StaticDataLoader : IStaticDataLoader
{
    private readonly IHttpClientFactory httpClientFactory;
    private readonly ConcurrentDictionary<Uri, Task<CacheItem>> cache = new();

    public StaticDataLoader(IHttpClientFactory httpClientFactory)
    {
        this.httpClientFactory = httpClientFactory;
    }

    public async Task<string> GetAsync(Uri uri)
    {
        var client = httpClientFactory.CreateClient();
        // The first request fetches plainly; each later request waits for the stored result and
        // sends its ETag, so every call still costs one round trip. After a failed fetch the next
        // request fetches plainly again.
        return (await cache.AddOrUpdate(uri, async _ => await Add(null), async (_, current) => await Add(current.IsFaulted || current.IsCanceled ? null : await current))).Data;

        async Task<CacheItem> Add(CacheItem? data)
        {
            using HttpRequestMessage request = new(HttpMethod.Get, uri);
            if (data is not null && !string.IsNullOrEmpty(data.ETag))
                request.Headers.IfNoneMatch.Add(EntityTagHeaderValue.Parse(data.ETag));

            using HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
            // A 304 keeps the stored body and ETag.
            if (data is not null && response.StatusCode == HttpStatusCode.NotModified)
                return data;

            // A failed status throws; the next call for that URI fetches again.
            response.EnsureSuccessStatusCode();
            string etag = response.Headers.ETag?.ToString() ?? string.Empty;
            return new CacheItem(await response.Content.ReadAsStringAsync(), etag);
        }
    }
}
