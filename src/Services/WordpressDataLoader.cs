/*
 * Fetches header and footer pages from a configured WordPress site and trims them to page
 * fragments. LoadHeaderAsync and LoadFooterAsync cache per request host in the shared memory
 * cache, build the page URL from options and call GetWordpressPageAsync. That method sends the
 * visitor's host name and first forwarded address. The header keeps head and body markup without
 * the title, and the footer keeps the footer element followed by every script. When trimming
 * throws, the whole fetched page is cached and returned instead.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Mivolin.Application.Common.Options;
using Mivolin.Pages.Enums;
using Mivolin.Pages.Interfaces;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace Mivolin.Pages.Services;

public class WordpressDataLoader : IWordpressDataLoader
{
    private readonly IOptions<WordpressEntrypointLoaderOptions> options;
    private readonly IMemoryCache cache;
    private readonly IHttpContextAccessor httpContextAccessor;
    private readonly IHttpClientFactory httpClientFactory;

    public WordpressDataLoader
    (
        IOptions<WordpressEntrypointLoaderOptions> options,
        IMemoryCache cache,
        IHttpContextAccessor httpContextAccessor,
        IHttpClientFactory httpClientFactory
    )
    {
        this.options = options;
        this.cache = cache;
        this.httpContextAccessor = httpContextAccessor;
        this.httpClientFactory = httpClientFactory;
    }

    public Task<string> LoadHeaderAsync(HtmlPageSectionEnum section = HtmlPageSectionEnum.All)
    {
        // One cache entry per section and host with no expiry; the first request from a host
        // decides what later visitors to that host get.
        return cache.GetOrCreateAsync($"header{section}{httpContextAccessor.HttpContext?.Request.Host.Value}", async e =>
        {
            // With no current request this throws, and the key above then lacks a host.
            var httpRequest = httpContextAccessor.HttpContext?.Request ?? throw new InvalidOperationException();
            string hostName = httpRequest.Host.Value;
            // Options are joined as written with only :// added, so HeaderUrl needs its own
            // leading slash.
            string requestUrl = $"{options.Value.Schema}://{options.Value.Host}{options.Value.HeaderUrl}";

            var response = await GetWordpressPageAsync(httpRequest, hostName, requestUrl);

            try
            {
                var htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(response);
                var head = htmlDoc.DocumentNode.SelectSingleNode("//head");
                var body = htmlDoc.DocumentNode.SelectSingleNode("//body");

                // remove header title
                var titleNode = head.SelectSingleNode("//title");
                // The path starts with //, so the search covers the whole document; a missing head
                // or title makes this throw, and the catch keeps the full page.
                head.RemoveChild(titleNode);

                // All and None both join head then body; a missing body throws here and the full
                // page is kept.
                response = section switch
                {
                    HtmlPageSectionEnum.Header => head.InnerHtml,
                    HtmlPageSectionEnum.Body => body.InnerHtml,
                    _ => head.InnerHtml + body.InnerHtml
                };
            }
            catch(Exception) {}

            // Whatever is returned here, trimmed or not, stays cached under this key.
            return response;
        });
    }

    public Task<string> LoadFooterAsync()
    {
        // Keyed by host only, with no expiry, like the header entries.
        return cache.GetOrCreateAsync($"footer{httpContextAccessor.HttpContext?.Request.Host.Value}", async e =>
        {
            var httpRequest = httpContextAccessor.HttpContext?.Request ?? throw new InvalidOperationException();
            string hostName = httpRequest.Host.Value;
            string requestUrl = $"{options.Value.Schema}://{options.Value.Host}{options.Value.FooterUrl}";

            var response = await GetWordpressPageAsync(httpRequest, hostName, requestUrl);

            try
            {
                var htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(response);

                // SelectSingleNode and SelectNodes give null when nothing matches, so a page with
                // no footer or no script throws below and is kept whole.
                var footer = htmlDoc.DocumentNode.SelectSingleNode("//footer");
                var scriptNodes = htmlDoc.DocumentNode.SelectNodes("//script");

                var result = footer.OuterHtml;

                // Scripts follow the footer in document order, taken from anywhere in the page.
                foreach (var item in scriptNodes)
                    result += item.OuterHtml;

                response = result;
            }
            catch(Exception) {}

            return response;
        });
    }

    private async Task<string> GetWordpressPageAsync(HttpRequest httpRequest, string hostName, string url)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        // The URL targets the configured site while Host carries the visitor's host name, so the
        // site sees the visitor's domain.
        request.Headers.Host = hostName;
        request.Headers.Add("PIXENFORCEHTTPSON", "On");
        request.Headers.Add("HTTP_X-Pix-Auth-Request-Header", "<auth-request-header-value>");
        request.Headers.Add("X-APP-REWRITE", "WP");

        var ipAddress = GetUserIPAddress(httpRequest);
        // Only the first X-Forwarded-For entry is passed on, and nothing is added when the request
        // has none.
        if(ipAddress != null && !string.IsNullOrEmpty(ipAddress))
            request.Headers.Add("HTTP_X_FORWARDED_FOR", ipAddress);

        // The client comes from the factory, so disposing it here leaves the pooled handlers in
        // place.
        using var client = httpClientFactory.CreateClient("WordpressDataLoader");
        using var response = await client.SendAsync(request);

        // An error status throws, so nothing is cached and the next request fetches again.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();        
    }

    private string GetUserIPAddress(HttpRequest request)
    {
        string key = "X-Forwarded-For";
        if (!string.IsNullOrEmpty(request.Headers[key]))
        {
            // Values are split on commas without trimming and then flattened, so the first entry
            // is the leftmost one of the first header value.
            var addresses = request.Headers[key].OfType<string>().SelectMany(t => t.Split(',')).ToArray();
            if (addresses.Length > 0)
            {
                // A port is dropped; an entry that is no address is sent as it is.
                return IPEndPoint.TryParse(addresses[0], out var endPoint) ? endPoint.Address.ToString() : addresses[0];
            }
        }
        // Empty means no address was found, and the caller then adds no forwarding header.
        return string.Empty;
    }
}
