/*
 * Supplies the GA footer component with the bound GA settings and a date-time service, both
 * injected before any lifecycle method runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Application.Common.Interfaces;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class GAFooter
    {
        [Inject]
        private IOptions<GAOptions>? options { get; set; }
        
        [Inject] 
        private IDateTimeService? dateTimeService { get; set; }
    }
}
