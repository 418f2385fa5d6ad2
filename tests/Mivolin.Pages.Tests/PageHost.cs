/*
 * Builds a host's service container in the Production environment from a settings dictionary, then
 * hands each HttpClient made by the factory an AnsweringHandler that adds the request to Requests
 * and replies through the answer function. One async scope is created at construction and Services
 * resolves from it, so scoped services are shared by every call within a test. The accessor's
 * HttpContext is set to Context, so anything reading the current request sees what the test puts
 * there. RenderAsync renders one component to an HTML string.
 */
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Mivolin.Pages.Tests;

/// <summary>
/// A host's container built the way a site builds it, with the library's four calls. Outgoing HTTP
/// is answered by <c>answer</c> and recorded in Requests; Context is the request being handled.
/// </summary>
internal sealed class PageHost : IAsyncDisposable
{
    public List<HttpRequestMessage> Requests { get; } = new();
    public DefaultHttpContext Context { get; } = new();
    public IServiceProvider Services => scope.ServiceProvider;

    private readonly WebApplication app;
    private readonly AsyncServiceScope scope;

    public PageHost(Dictionary<string, string?> settings, Func<HttpRequestMessage, HttpResponseMessage>? answer = null, string? webRoot = null)
    {
        // The environment is fixed rather than taken from the machine; WebRootPath stays null
        // unless a test supplies files.
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = Environments.Production, WebRootPath = webRoot });
        // Added after the default sources, so these settings take precedence over any appsettings
        // file.
        builder.Configuration.AddInMemoryCollection(settings);
        builder.Services
            .RegisterRazorComponentsAndServices(builder.Configuration)
            .AddEntrypointsLoader(builder.Configuration)
            .AddWordpressDataLoader(builder.Configuration)
            .AddWebpackDataLoader(builder.Configuration);
        // Calls with no answer function get 404 Not Found.
        answer ??= _ => new HttpResponseMessage(HttpStatusCode.NotFound);
        builder.Services.ConfigureHttpClientDefaults(client =>
            client.ConfigurePrimaryHttpMessageHandler(() => new AnsweringHandler(request => { Requests.Add(request); return answer(request); })));
        app = builder.Build();
        scope = app.Services.CreateAsyncScope();
        app.Services.GetRequiredService<IHttpContextAccessor>().HttpContext = Context;
    }

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    public async Task<string> RenderAsync<TComponent>(Dictionary<string, object?>? parameters = null) where TComponent : IComponent
    {
        // A new renderer for each call, disposed afterwards; rendering has to run on its
        // Dispatcher.
        await using var renderer = new HtmlRenderer(Services, Services.GetRequiredService<ILoggerFactory>());
        return await renderer.Dispatcher.InvokeAsync(async () =>
            (await renderer.RenderComponentAsync<TComponent>(ParameterView.FromDictionary(parameters ?? new()))).ToHtmlString());
    }

    public async ValueTask DisposeAsync()
    {
        // The scope is disposed before the app that owns its root provider.
        await scope.DisposeAsync();
        await app.DisposeAsync();
    }

    private sealed class AnsweringHandler(Func<HttpRequestMessage, HttpResponseMessage> answer) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            => Task.FromResult(answer(request));
    }
}
