namespace Mivolin.Pages.Enums;

/// <summary>
/// Which part of the marketing page to keep; All, like None, joins head and body.
/// </summary>
public enum HtmlPageSectionEnum
{
    All,
    Header,
    Body,
    None
}
