/*
 * Fetches the Signifyd page model synchronously from the scoped Signifyd service at
 * initialisation, so model is already set when the first render happens.
 */
using Microsoft.AspNetCore.Components;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Components
{
    public partial class SignifydHeader
    {
        [Inject]
        private ISignifydService? SignifydService { get; set; }

        private SignifydModel? model;

        protected override void OnInitialized()
        {
            model = SignifydService!.GetModel();
        }
    }
}
