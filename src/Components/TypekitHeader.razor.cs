/*
 * Gives the Typekit header component the bound Typekit settings through injected options.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Components
{
    public partial class TypekitHeader
    {
        [Inject]
        private IOptions<TypekitOptions>? options { get; set; }
    }
}
