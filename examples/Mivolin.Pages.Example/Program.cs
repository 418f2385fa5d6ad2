// Starts the example site: Razor Pages plus the library's components, entrypoint, marketing and
// webpack loaders, all bound to configuration, then serves static files and pages.
var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorPages();
builder.Services
    .RegisterRazorComponentsAndServices(builder.Configuration)
    .AddEntrypointsLoader(builder.Configuration)
    .AddWordpressDataLoader(builder.Configuration)
    .AddWebpackDataLoader(builder.Configuration);

var app = builder.Build();

app.UseStaticFiles();
app.MapRazorPages();

app.Run();
