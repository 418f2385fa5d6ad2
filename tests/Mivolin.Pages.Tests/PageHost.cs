using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Mivolin.Pages.Tests;

/// <summary>
/// Builds a host's container the way a site does, with the library's four calls, and renders
/// components from it with the framework's HtmlRenderer.
/// </summary>
internal static class PageHost
{
    public static WebApplication Build(Dictionary<string, string?> settings)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = Environments.Production });
        builder.Configuration.AddInMemoryCollection(settings);
        builder.Services
            .RegisterRazorComponentsAndServices(builder.Configuration)
            .AddEntrypointsLoader(builder.Configuration)
            .AddWordpressDataLoader(builder.Configuration)
            .AddWebpackDataLoader(builder.Configuration);
        return builder.Build();
    }

    public static async Task<string> RenderAsync<TComponent>(IServiceProvider services, Dictionary<string, object?>? parameters = null)
        where TComponent : IComponent
    {
        await using var renderer = new HtmlRenderer(services, services.GetRequiredService<ILoggerFactory>());
        return await renderer.Dispatcher.InvokeAsync(async () =>
            (await renderer.RenderComponentAsync<TComponent>(ParameterView.FromDictionary(parameters ?? new()))).ToHtmlString());
    }
}
