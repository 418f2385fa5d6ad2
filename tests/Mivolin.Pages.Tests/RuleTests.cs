/*
 * Each test drives one service through several calls on a PageHost and checks what carries over
 * between them: a cookie, a stored ETag or cached markup. Answer functions count their calls so
 * the first request can fail and later ones succeed, showing a failure leaves nothing stored.
 */
using System.Net;
using System.Net.Http.Headers;
using Mivolin.Pages.Enums;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Tests;

/// <summary>
/// The rules the jobs rest on: session reuse, revalidation, missing apps and caching.
/// </summary>
public class RuleTests
{
    [Fact]
    public async Task SignifydReusesOnlyANonEmptyCookie()
    {
        await using var kept = new PageHost(new() { ["Signifyd:CookieName"] = "sid" });
        kept.Context.Request.Headers.Cookie = "sid=existing-id";
        Assert.Equal("existing-id", kept.Get<ISignifydSessionManager>().GetSessionId());
        // Reusing the cookie writes no Set-Cookie header.
        Assert.Equal(0, kept.Context.Response.Headers.SetCookie.Count);

        await using var replaced = new PageHost(new() { ["Signifyd:CookieName"] = "sid" });
        // An empty value counts as absent: a new GUID is issued and set as the cookie.
        replaced.Context.Request.Headers.Cookie = "sid=";
        string sessionId = replaced.Get<ISignifydSessionManager>().GetSessionId();
        Assert.True(Guid.TryParse(sessionId, out _));
        Assert.StartsWith($"sid={sessionId};", replaced.Context.Response.Headers.SetCookie.ToString());
    }

    [Fact]
    public async Task StaticDataLoaderRecoversFromAFailureThenRevalidatesWithTheStoredETag()
    {
        int calls = 0;
        // First call gets 503; after that a request without If-None-Match gets "first" with ETag
        // "v1", and one carrying it gets 304.
        await using var host = new PageHost(new(), request => ++calls == 1 ? new(HttpStatusCode.ServiceUnavailable)
            : request.Headers.IfNoneMatch.Count == 0
            ? new(HttpStatusCode.OK) { Content = new StringContent("first"), Headers = { ETag = new EntityTagHeaderValue("\"v1\"") } }
            : new(HttpStatusCode.NotModified));
        var loader = host.Get<IStaticDataLoader>();
        var uri = new Uri("http://assets.test/data.json");

        // The failure throws and stores nothing; the next call fetches "first", and the third
        // sends the stored ETag, gets 304 and still returns the stored body.
        await Assert.ThrowsAsync<HttpRequestException>(() => loader.GetAsync(uri));
        Assert.Equal("first", await loader.GetAsync(uri));
        Assert.Equal("first", await loader.GetAsync(uri));
        Assert.Equal("\"v1\"", host.Requests[2].Headers.IfNoneMatch.Single().ToString());
    }

    [Fact]
    public async Task WebpackAppMissingFromManifestThrows()
    {
        await using var host = new PageHost(JobTests.Webpack, JobTests.Manifest);
        // The manifest holds only "shop", so asking for "other" throws.
        await Assert.ThrowsAsync<InvalidOperationException>(() => host.Get<IWebpackDataLoader>().GetScriptsAsync("other", null));
    }

    [Fact]
    public async Task MarketingHeaderIsCachedPerHostOnlyOnSuccess()
    {
        int calls = 0;
        await using var host = new PageHost(JobTests.Wordpress,
            request => ++calls == 1 ? new(HttpStatusCode.InternalServerError) : JobTests.MarketingPage(request));
        var loader = host.Get<IWordpressDataLoader>();
        host.Context.Request.Host = new("shop-a.test");
        // The failed fetch is not cached: the retry requests again, and the third call is served
        // from cache, making two requests in all.
        await Assert.ThrowsAsync<HttpRequestException>(() => loader.LoadHeaderAsync(HtmlPageSectionEnum.Header));
        string first = await loader.LoadHeaderAsync(HtmlPageSectionEnum.Header);
        Assert.Equal(first, await loader.LoadHeaderAsync(HtmlPageSectionEnum.Header));
        Assert.Equal(2, host.Requests.Count);

        host.Context.Request.Host = new("shop-b.test");
        // A different host misses the cache and fetches again, sending its own Host header.
        await loader.LoadHeaderAsync(HtmlPageSectionEnum.Header);
        Assert.Equal("shop-b.test", host.Requests[2].Headers.Host);
    }
}
