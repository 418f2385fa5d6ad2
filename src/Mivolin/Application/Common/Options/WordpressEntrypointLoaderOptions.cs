/*
 * Holds the Wordpress loader's settings, bound from "Services:Wordpress"; each property starts as
 * an empty string, so a missing key reads as empty rather than null.
 */
using System;

namespace Mivolin.Application.Common.Options
{
    public class WordpressEntrypointLoaderOptions
    {
        public string HeaderUrl { get; set; } = String.Empty;

        public string FooterUrl { get; set; } = String.Empty;

        public string Schema { get; set; } = String.Empty;

        public string Host { get; set; } = String.Empty;
    }
}
