/*
 * Each test builds a PageHost from an in-memory settings dictionary, then renders one component or
 * resolves one page-model service and checks the markup or model that comes out. Outgoing HTTP
 * stays in the process: an answer function replies to the loaders' calls, and PageHost records
 * each request so the address and headers sent can be checked. The Webpack, Wordpress, Manifest
 * and MarketingPage members are internal static because RuleTests builds hosts from them too.
 */
using AutoMapper;
using System.Globalization;
using System.Net;
using System.Security.Claims;
using System.Text.RegularExpressions;
using Mivolin.Pages.Components;
using Mivolin.Pages.Enums;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Tests;

/// <summary>
/// One test a job, each through the library's own registration.
/// </summary>
public class JobTests
{
    internal static readonly Dictionary<string, string?> Webpack = new()
    {
        ["Services:Webpack:EntrypointRootUri"] = "http://assets.test/build/",
        ["Services:Webpack:AppName"] = "shop",
        ["Services:Webpack:EntrypointName"] = "entrypoints.json",
    };

    /// <summary>
    /// Ignores the request, so any URL gets the same manifest: a "shop" entry with two scripts in
    /// order and one stylesheet.
    /// </summary>
    internal static HttpResponseMessage Manifest(HttpRequestMessage request) => new(HttpStatusCode.OK)
    {
        Content = new StringContent("""{"shop":{"js":["/build/runtime.js","/build/shop.js"],"css":["/build/shop.css"]}}"""),
    };

    internal static readonly Dictionary<string, string?> Wordpress = new()
    {
        ["Services:Wordpress:Schema"] = "http",
        ["Services:Wordpress:Host"] = "wp.test",
        ["Services:Wordpress:HeaderUrl"] = "/header",
        ["Services:Wordpress:FooterUrl"] = "/footer",
    };

    /// <summary>
    /// Chooses the body by path: /header gets a page with a title and stylesheet link in the head
    /// and a nav in the body; any other path gets a page with a paragraph, a footer and a script,
    /// so each extracted section can be compared with a known fragment.
    /// </summary>
    internal static HttpResponseMessage MarketingPage(HttpRequestMessage request) => new(HttpStatusCode.OK)
    {
        Content = new StringContent(request.RequestUri!.AbsolutePath == "/header"
            ? "<html><head><title>Marketing</title><link rel=\"stylesheet\" href=\"/wp.css\"></head><body><nav>Menu</nav></body></html>"
            : "<html><body><p>Page</p><footer>Contact us</footer><script src=\"/wp.js\"></script></body></html>"),
    };

    [Fact]
    public async Task ZendeskFooterWritesKeyAndHonoursSwitch()
    {
        // Only the key is set, so this shows the snippet renders when no allow switch is
        // configured.
        await using var on = new PageHost(new() { ["Zendesk:Key"] = "zd-key-1" });
        Assert.Contains("https://static.zdassets.com/ekr/snippet.js?key=zd-key-1", await on.RenderAsync<ZDFooter>());

        // With the switch set to "false" the component leaves at most whitespace, hence Trim
        // before comparing with the empty string.
        await using var off = new PageHost(new() { ["Zendesk:Key"] = "zd-key-1", ["Zendesk:AllowZD"] = "false" });
        Assert.Equal(string.Empty, (await off.RenderAsync<ZDFooter>()).Trim());
    }

    [Fact]
    public async Task GAFooterWritesTokenAndServerTime()
    {
        await using var on = new PageHost(new() { ["GA:GAToken"] = "UA-111-1" });
        string html = await on.RenderAsync<GAFooter>();
        Assert.Contains("ga('create', 'UA-111-1', 'auto');", html);
        // Pulls the quoted server time out of the script and parses it with CurrentCulture, so the
        // test passes only if the written value reads back under that culture; the one-minute
        // window allows for the time the render takes.
        var serverTime = DateTime.Parse(Regex.Match(html, "var serverTime = '([^']+)'").Groups[1].Value, CultureInfo.CurrentCulture);
        Assert.InRange(serverTime, DateTime.Now.AddMinutes(-1), DateTime.Now);

        await using var off = new PageHost(new() { ["GA:GAToken"] = "UA-111-1", ["GA:AllowGA"] = "false" });
        Assert.Equal(string.Empty, (await off.RenderAsync<GAFooter>()).Trim());
    }

    [Fact]
    public async Task GTMHeaderAndFooterCarryTheirIds()
    {
        // One host serves both components: the GTM id must appear twice in the header, the GA4 id
        // twice in the footer.
        await using var host = new PageHost(new() { ["GTM:GTM"] = "GTM-ABC", ["GTM:GA4"] = "G-XYZ" });
        string header = await host.RenderAsync<GTMHeader>();
        Assert.Contains("ns.html?id=GTM-ABC", header);
        Assert.Contains("'dataLayer', 'GTM-ABC'", header);
        string footer = await host.RenderAsync<GTMFooter>();
        Assert.Contains("gtag/js?id=G-XYZ", footer);
        Assert.Contains("gtag('config', 'G-XYZ');", footer);
    }

    [Fact]
    public async Task TypekitHeaderWritesSourceWhenAllowed()
    {
        // AllowTypekit is set explicitly here, unlike the ZDFooter and GAFooter cases that render
        // without an allow switch.
        await using var host = new PageHost(new() { ["Typekit:AllowTypekit"] = "true", ["Typekit:Src"] = "https://use.typekit.test/kit.js" });
        Assert.Contains("<script src=\"https://use.typekit.test/kit.js\"", await host.RenderAsync<TypekitHeader>());
    }

    [Fact]
    public async Task VWOHeaderWritesJavaScriptLiterals()
    {
        await using var host = new PageHost(new()
        {
            ["VWO:AccountId"] = "654321", ["VWO:Version"] = "2.1", ["VWO:SettingsTolerance"] = "2000",
            ["VWO:LibraryTolerance"] = "2500", ["VWO:UseExistingJquery"] = "true", ["VWO:IsSpa"] = "1",
        });
        // Collapses runs of whitespace to one space so the expected declaration does not depend on
        // how the template breaks its lines.
        string html = Regex.Replace(await host.RenderAsync<VWOHeader>(), @"\s+", " ");
        // Every value is written unquoted as configured: the numbers, 2.1, true and 1 must come
        // out as JavaScript literals, not strings.
        Assert.Contains("var account_id = 654321, version = 2.1, settings_tolerance = 2000, library_tolerance = 2500, use_existing_jquery = true, is_spa = 1,", html);
    }

    [Fact]
    public async Task CriteoFooterPushesEmailHash()
    {
        await using var host = new PageHost(new() { ["Criteo:AllowCriteo"] = "true" });
        // The hash is a component parameter rather than something read from the user, and must
        // appear inside a pushed object.
        Assert.Contains("{ \"CustHashedEmail\": \"hash-1\" }", await host.RenderAsync<CriteoFooter>(new() { ["EmailHash"] = "hash-1" }));
    }

    [Fact]
    public async Task SignifydHeaderIssuesSessionAndNamesTheUser()
    {
        await using var host = new PageHost(new() { ["Signifyd:CookieName"] = "sid" });
        // Signs in account 42 with an e-mail claim; giving ClaimsIdentity an authentication type
        // makes IsAuthenticated true.
        host.Context.User = new ClaimsPrincipal(new ClaimsIdentity(
            [new Claim(ClaimTypes.NameIdentifier, "42"), new Claim(ClaimTypes.Email, "user@example.com")], "test"));
        string html = await host.RenderAsync<SignifydHeader>();

        string setCookie = host.Context.Response.Headers.SetCookie.ToString();
        // Reads the newly issued id back from Set-Cookie, expecting a 36-character hex-and-hyphen
        // GUID as the first cookie value; if nothing matches the id is empty and the page
        // assertion below fails.
        string sessionId = Regex.Match(setCookie, "^sid=([0-9a-f-]{36});").Groups[1].Value;
        // The cookie must carry the secure flag yet stay readable by script, so no httponly.
        Assert.Contains("secure", setCookie);
        Assert.DoesNotContain("httponly", setCookie);
        // The id pushed into the page must be the very one set in the cookie.
        Assert.Contains($"{{ \"SignifydSessionId\": \"{sessionId}\" }}", html);
        Assert.Contains("return item.SignifydSessionId != null;", html);
        Assert.Contains("{ \"CustomerId\": \"42\" }", html);
        // The expected value is compared as lower-case hex, the form EmailSHA1Hash returns for the
        // e-mail claim.
        Assert.Contains("{ \"CustomerEmailSHA1Hash\": \"63a710569261a24b3766275b7000ce8d7b32e2f7\" }", html);
    }

    [Fact]
    public async Task ReactTagsNameTheEntrypointFiles()
    {
        // A fresh temporary directory becomes the web root with react/entrypoints.json written
        // into it, so the entrypoints come from disk and not over HTTP.
        string webRoot = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(webRoot, "react"));
        File.WriteAllText(Path.Combine(webRoot, "react", "entrypoints.json"), """{"main":{"js":["main.js"],"css":["main.css"]}}""");
        await using var host = new PageHost(new()
        {
            ["EntrypointsLoader:BasePath"] = "react", ["EntrypointsLoader:EntryPointName"] = "main",
            ["EntrypointsLoader:EntrypointsFileName"] = "entrypoints.json",
        }, webRoot: webRoot);

        // Assert.Single shows the script tag is written once, its src being BasePath joined to the
        // file name without a leading slash.
        Assert.Single(Regex.Matches(await host.RenderAsync<ReactScripts>(new() { ["BasePath"] = "react" }),
            "<script defer=\"defer\" src=\"react/main.js\""));
        // With HRefBasePath given, the stylesheet href takes /static as its prefix instead of
        // BasePath.
        Assert.Equal("<link type=\"text/css\" rel=\"stylesheet\" href=\"/static/main.css\" />",
            (await host.RenderAsync<ReactStyles>(new() { ["BasePath"] = "react", ["HRefBasePath"] = "/static" })).Trim());
        // With no parameters at all the same tag comes out, so the EntrypointsLoader settings
        // supply the defaults.
        Assert.Contains("<script defer=\"defer\" src=\"react/main.js\"", await host.RenderAsync<ReactScripts>());
        // An entry point absent from the file renders nothing rather than throwing.
        Assert.Equal(string.Empty, (await host.RenderAsync<ReactStyles>(new() { ["EntryPointName"] = "missing" })).Trim());
    }

    [Fact]
    public async Task WebpackTagsNameTheAppChunks()
    {
        await using var host = new PageHost(Webpack, Manifest);
        // The scripts must appear in the manifest's order.
        Assert.Equal(["/build/runtime.js", "/build/shop.js"],
            Regex.Matches(await host.RenderAsync<WebpackScripts>(), "<script type=\"text/javascript\" src=\"([^\"]+)\"").Select(m => m.Groups[1].Value));
        Assert.Equal("<link href=\"/build/shop.css\" rel=\"stylesheet\" type=\"text/css\" />", (await host.RenderAsync<WebpackStyles>()).Trim());
        // WebpackLinks writes the scripts as backtick-quoted strings separated by commas; all
        // whitespace is removed before comparing.
        Assert.Equal("`/build/runtime.js`,`/build/shop.js`", Regex.Replace(await host.RenderAsync<WebpackLinks>(), @"\s+", ""));
        // The first outgoing call is the manifest fetch at EntrypointRootUri plus EntrypointName.
        Assert.Equal("http://assets.test/build/entrypoints.json", host.Requests[0].RequestUri!.ToString());
    }

    [Fact]
    public async Task WordpressHeaderAndFooterComeAsMarkup()
    {
        await using var host = new PageHost(Wordpress, MarketingPage);
        // The incoming host and forwarded chain are set before rendering so the test can check
        // they are passed on to the marketing server.
        host.Context.Request.Host = new("shop.test");
        host.Context.Request.Headers["X-Forwarded-For"] = "198.51.100.7, 192.0.2.1";

        // Section picks part of the marketing page: Header yields the head's content without the
        // title, Body the body's inner markup.
        Assert.Equal("<link rel=\"stylesheet\" href=\"/wp.css\">",
            (await host.RenderAsync<WordpressHeader>(new() { ["Section"] = HtmlPageSectionEnum.Header })).Trim());
        Assert.Equal("<nav>Menu</nav>", (await host.RenderAsync<WordpressHeader>(new() { ["Section"] = HtmlPageSectionEnum.Body })).Trim());
        // The footer keeps markup from the footer element to the end of the body, so the paragraph
        // before it is dropped and the trailing script stays.
        Assert.Equal("<footer>Contact us</footer><script src=\"/wp.js\"></script>", (await host.RenderAsync<WordpressFooter>()).Trim());

        // The first recorded request is the header fetch.
        var request = host.Requests[0];
        Assert.Equal("http://wp.test/header", request.RequestUri!.ToString());
        // The site's own host goes out as the Host header of the outgoing request.
        Assert.Equal("shop.test", request.Headers.Host);
        // Only the first address of the X-Forwarded-For chain is sent, under the name
        // HTTP_X_FORWARDED_FOR.
        Assert.Equal("198.51.100.7", request.Headers.GetValues("HTTP_X_FORWARDED_FOR").Single());
    }

    [Fact]
    public async Task PageModelServicesReturnTheirSettings()
    {
        await using var host = new PageHost(new()
        {
            ["GA:GAToken"] = "UA-1", ["GTM:GTM"] = "GTM-1", ["Zendesk:Key"] = "zd-1", ["Typekit:Src"] = "kit.js",
            ["VWO:AccountId"] = "7", ["Criteo:AllowCriteo"] = "true",
        });
        // Fails if any AutoMapper map the library registers leaves a destination member unmapped.
        host.Get<IMapper>().ConfigurationProvider.AssertConfigurationIsValid();

        var ga = host.Get<IGAService>().GetModel();
        Assert.Equal("UA-1", ga.GAToken);
        // ServerTime is read from the clock when the model is made, so it falls within the last
        // minute.
        Assert.InRange(ga.ServerTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
        var gtm = host.Get<IGTMService>().GetModel();
        Assert.Equal("GTM-1", gtm.GTM);
        Assert.InRange(gtm.ServerTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
        Assert.Equal("zd-1", host.Get<IZDService>().GetModel().Key);
        Assert.Equal("kit.js", host.Get<ITypekitService>().GetModel().Src);
        // The setting "7" is bound as the number 7.
        Assert.Equal(7, host.Get<IVWOService>().GetModel().AccountId);
        // The hash comes from the caller, AllowCriteo from settings.
        var criteo = host.Get<ICriteoService>().GetModel("hash-2");
        Assert.True(criteo.AllowCriteo);
        Assert.Equal("hash-2", criteo.EmailHash);
    }
}
