using Mivolin.Pages.Enums;

namespace Mivolin.Pages.Interfaces;

/// <summary>
/// Loads the marketing site's header and footer markup.
/// </summary>
public interface IWordpressDataLoader
{
    Task<string> LoadHeaderAsync(HtmlPageSectionEnum section = HtmlPageSectionEnum.All);
    Task<string> LoadFooterAsync();
}
