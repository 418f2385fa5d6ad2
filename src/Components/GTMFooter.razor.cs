/*
 * Supplies the GTM footer component with the bound GTM settings and a date-time service, both
 * injected before any lifecycle method runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Application.Common.Interfaces;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class GTMFooter
    {
        [Inject]
        private IOptions<GTMOptions>? options { get; set; }

        [Inject]
        private IDateTimeService? dateTimeService { get; set; }
    }
}
