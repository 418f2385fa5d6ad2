/*
 * Holds the Webpack loader's settings, bound from the "Services:Webpack" section; each property is
 * nullable, so any key absent from configuration stays null.
 */
using System;

namespace Mivolin.Application.Common.Options
{
    public sealed class WebpackEntrypointLoaderOptions
    {
        public Uri? EntrypointRootUri { get; set; }
        public string? AppName { get; set; }
        public string? Type { get; set; }
        public string? EntrypointName { get; set; }
    }
}
