/*
 * Gives the GTM header component the bound GTM settings through injected options.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class GTMHeader
    {
        [Inject]
        private IOptions<GTMOptions>? options { get; set; }
    }
}
