/*
 * Loads the Wordpress header markup for one page section from the injected loader and keeps it as
 * a string for rendering.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Mivolin.Pages.Enums;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Components
{
    public partial class WordpressHeader
    {
        [Inject]
        private IWordpressDataLoader? wordpressDataLoader { get; set; }

        [Parameter]
        public HtmlPageSectionEnum? Section { get; set; }

        private string? model;

        protected override async Task OnInitializedAsync()
        {
            // A parent that leaves Section unset gets the header for HtmlPageSectionEnum.None.
            model = await wordpressDataLoader!.LoadHeaderAsync(Section ?? HtmlPageSectionEnum.None);
        }
    }
}
