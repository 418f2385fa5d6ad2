/*
 * Wires the page components' settings, services and data loaders into the dependency-injection
 * container. Each method binds a configuration section to an options type through Configure, so
 * binding runs when the options are first read, then registers the services that section feeds.
 * Shared helpers use TryAdd, so the first registration of the date-time, GUID, static-data and
 * mapper services is kept and later calls add nothing. Plain AddScoped and AddSingleton calls
 * append instead, and a single resolve returns the last one added. Every method returns the same
 * collection so calls can be chained.
 */
using AutoMapper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Mivolin.Application.Common.Interfaces;
using Mivolin.Application.Common.Options;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;
using Mivolin.Pages.Services;
using System;

namespace Microsoft.Extensions.DependencyInjection
{
    /// <summary>
    /// Lives in the Microsoft.Extensions.DependencyInjection namespace so these extensions appear
    /// on IServiceCollection wherever that namespace is already imported.
    /// </summary>
    public static class DependencyInjection
    {
        public static IServiceCollection AddSignifydService(this IServiceCollection services, IConfiguration configuration)
        {
            // A missing "Signifyd" section binds nothing and leaves SignifydOptions at its
            // defaults rather than throwing.
            services.Configure<SignifydOptions>(config => configuration.GetSection("Signifyd").Bind(config));
            services.AddScoped<ISignifydSessionManager, SignifydSessionManager>();
            services.AddScoped<ISignifydService, SignifydService>();
            // TryAdd keeps any earlier registration of these helpers, so calling this method again
            // does not add a second one.
            services.TryAddSingleton<IDateTimeOffsetService, DateTimeOffsetService>();
            services.TryAddSingleton<IGuidService, GuidService>();
            services.TryAddScoped<ICurrentUserService, CurrentUserService>();
            services.AddHttpContextAccessor();
            return services;
        }

        /// <summary>
        /// The analytics, tag manager, chat, font, Criteo and VWO methods bind their section and
        /// register their page-model service as scoped, with the one mapper built from
        /// MappingProfile; their components read the values through IOptions.
        /// </summary>
        public static IServiceCollection AddGAService(this IServiceCollection services, IConfiguration configuration)
        {
            services.Configure<GAOptions>(config => configuration.GetSection("GA").Bind(config));
            // GA and GTM both register DateTimeService with TryAdd, so when both run they share
            // the first registration, which GAFooter and GTMFooter inject as IDateTimeService.
            services.TryAddSingleton<IDateTimeService, DateTimeService>();
            services.AddScoped<IGAService, GAService>();
            services.AddMappingProfile();
            return services;
        }

        public static IServiceCollection AddGTMService(this IServiceCollection services, IConfiguration configuration)
        {
            services.Configure<GTMOptions>(config => configuration.GetSection("GTM").Bind(config));
            services.TryAddSingleton<IDateTimeService, DateTimeService>();
            services.AddScoped<IGTMService, GTMService>();
            services.AddMappingProfile();
            return services;
        }

        public static IServiceCollection AddZDService(this IServiceCollection services, IConfiguration configuration)
        {
            // The section name is "Zendesk", not one derived from ZDOptions.
            services.Configure<ZDOptions>(config => configuration.GetSection("Zendesk").Bind(config));
            services.AddScoped<IZDService, ZDService>();
            services.AddMappingProfile();
            return services;
        }

        public static IServiceCollection AddTypekitService(this IServiceCollection services, IConfiguration configuration)
        {
            services.Configure<TypekitOptions>(config => configuration.GetSection("Typekit").Bind(config));
            services.AddScoped<ITypekitService, TypekitService>();
            services.AddMappingProfile();
            return services;
        }

        public static IServiceCollection AddCriteoService(this IServiceCollection services, IConfiguration configuration)
        {
            services.Configure<CriteoOptions>(config => configuration.GetSection("Criteo").Bind(config));
            services.AddScoped<ICriteoService, CriteoService>();
            services.AddMappingProfile();
            return services;
        }

        public static IServiceCollection AddVWOService(this IServiceCollection services, IConfiguration configuration)
        {
            services.Configure<VWOOptions>(config => configuration.GetSection("VWO").Bind(config));
            services.AddScoped<IVWOService, VWOService>();
            services.AddMappingProfile();
            return services;
        }

        /// <summary>
        /// Registers every snippet's settings and services in one call. It does not add the
        /// entrypoint, Wordpress or Webpack loaders, which need their own calls.
        /// </summary>
        public static IServiceCollection RegisterRazorComponentsAndServices(this IServiceCollection services, IConfiguration configuration)
        {
            // Order matters only for the TryAdd helpers, where the first caller's registration
            // stays; the six AddMappingProfile calls still yield one mapper.
            services.AddSignifydService(configuration);
            services.AddGAService(configuration);
            services.AddGTMService(configuration);
            services.AddZDService(configuration);
            services.AddTypekitService(configuration);
            services.AddCriteoService(configuration);
            services.AddVWOService(configuration);
            return services;
        }

        public static IServiceCollection AddEntrypointsLoader(this IServiceCollection services, IConfiguration configuration)
        {
            // The root path is set after Bind, so "PeltetorPixRoot" overrides any WebRootPath
            // inside the "EntrypointsLoader" section. A missing key gives an empty string, never
            // null.
            services.Configure<EntrypointsLoaderOptions>(config => {
                configuration.GetSection("EntrypointsLoader").Bind(config);
                config.WebRootPath = configuration["PeltetorPixRoot"] ?? String.Empty;
            });

            // AddMemoryCache registers with TryAdd, so this loader and the Wordpress loader share
            // one IMemoryCache however often either method is called.
            services.AddMemoryCache();
            services.AddSingleton<IEntrypointsLoader, EntrypointsLoader>();
            return services;
        }

        public static IServiceCollection AddWordpressDataLoader(this IServiceCollection services, IConfiguration configuration)
        {
            // StaticDataLoader is added with TryAdd, so this method and AddWebpackDataLoader share
            // one registration in either call order.
            services.TryAddSingleton<IStaticDataLoader, StaticDataLoader>();
            // The colon path reads the "Wordpress" key nested under "Services"; missing keys keep
            // the options' empty-string defaults.
            services.Configure<WordpressEntrypointLoaderOptions>(config => configuration.GetSection("Services:Wordpress").Bind(config));
            // Registers a client named "WordpressDataLoader" and, with it, IHttpClientFactory,
            // which creates clients by that name.
            services.AddHttpClient("WordpressDataLoader");
            // Registered as a singleton, unlike the scoped Webpack loader, so one instance serves
            // every scope.
            services.AddSingleton<IWordpressDataLoader, WordpressDataLoader>();
            services.AddMemoryCache();
            services.AddHttpContextAccessor();
            return services;
        }

        public static IServiceCollection AddWebpackDataLoader(this IServiceCollection services, IConfiguration configuration)
        {
            services.TryAddSingleton<IStaticDataLoader, StaticDataLoader>();
            services.Configure<WebpackEntrypointLoaderOptions>(options => configuration.GetSection("Services:Webpack").Bind(options));
            // Scoped, so each scope gets its own loader, which the Webpack components receive
            // through injection.
            services.AddScoped<IWebpackDataLoader, WebpackDataLoader>();
            // The unnamed overload registers IHttpClientFactory with default clients and no named
            // client.
            services.AddHttpClient();
            return services;
        }

        /// <summary>
        /// One mapper for every page-model service, however many of the methods above are called.
        /// </summary>
        private static IServiceCollection AddMappingProfile(this IServiceCollection services)
        {
            // The factory runs on first resolve and builds the mapper from MappingProfile once;
            // TryAdd keeps only the first of the repeated calls.
            services.TryAddSingleton<IMapper>(_ => new MapperConfiguration(config => config.AddProfile<MappingProfile>()).CreateMapper());
            return services;
        }
    }
}
