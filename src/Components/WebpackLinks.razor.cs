/*
 * Asks the injected Webpack data loader, through GetScriptsAsync, for the paths of one app's entry
 * point and keeps the returned string array as the component's model.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Components
{
    public partial class WebpackLinks
    {
        [Inject]
        private IWebpackDataLoader? webpackDataLoader { get; set; }

        [Parameter]
        public string? AppName { get; set; }

        [Parameter]
        public string? EntrypointName { get; set; }

        private string[]? model;

        protected override async Task OnInitializedAsync()
        {
            // model stays null until this await finishes, and Blazor renders once before that.
            model = await webpackDataLoader!.GetScriptsAsync(AppName, EntrypointName);
        }
    }
}
