/*
 * Exposes the bound Criteo settings and an optional EmailHash parameter, set by the parent, to the
 * Criteo footer component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class CriteoFooter
    {
        [Inject]
        private IOptions<CriteoOptions>? options { get; set; }

        [Parameter]
        public string? EmailHash { get; set; }
    }
}
