using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Mivolin.Pages.Interfaces;

namespace Mivolin.Pages.Components
{
    public partial class WordpressFooter
    {
        [Inject]
        private IWordpressDataLoader? wordpressDataLoader { get; set; }

        private string? model;

        /// <summary>
        /// The footer markup is output as raw HTML. Null or empty output renders nothing.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            model = await wordpressDataLoader!.LoadFooterAsync();
        }
    }
}
