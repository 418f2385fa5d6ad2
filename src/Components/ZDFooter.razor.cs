/*
 * Gives the Zendesk footer component its settings, bound from the "Zendesk" section, through
 * injected options.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class ZDFooter
    {
        [Inject]
        private IOptions<ZDOptions>? options { get; set; }
    }
}
