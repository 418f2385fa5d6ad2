/*
 * Asks the injected Webpack data loader, through GetScriptsAsync, for the script paths of one
 * app's entry point and keeps the returned string array as the model.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Components
{
    public partial class WebpackScripts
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
