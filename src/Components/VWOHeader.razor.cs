/*
 * Gives the VWO header component the bound VWO settings through injected options.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class VWOHeader
    {
        [Inject]
        private IOptions<VWOOptions>? options { get; set; }
    }
}
