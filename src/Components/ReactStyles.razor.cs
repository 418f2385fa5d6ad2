/*
 * Loads the stylesheet links for one frontend entry point when the component initialises, passing
 * its three parameters to the injected entrypoints loader and keeping the returned model.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Components
{
    public partial class ReactStyles
    {
        [Inject]
        private IEntrypointsLoader? loader { get; set; }

        [Parameter]
        public string? BasePath { get; set; }

        [Parameter]
        public string? EntryPointName { get; set; }


        [Parameter]
        public string? HRefBasePath { get; set; }

        private FrontendLinksModel? model;

        protected override async Task OnInitializedAsync()
        {
            // Blazor renders once while this await is still pending, so the markup first sees
            // model as null.
            model = await loader!.LoadStylesAsync(BasePath, EntryPointName, HRefBasePath);
        }
    }
}
