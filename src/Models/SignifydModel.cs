/*
 * Signifyd page data: a switch that starts true, with optional session, email hash and account
 * values.
 */
namespace Mivolin.Pages.Models;

public class SignifydModel
{
    public bool AllowSignifyd { get; set; } = true;
    public string? SessionId { get; set; }
    public string? SHA1EmailHash { get; set; }
    public string? AccountId { get; set; }
}
