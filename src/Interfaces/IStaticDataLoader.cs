/*
 * Declares fetching, asynchronously, the text body found at a given URI.
 */
namespace Mivolin.Pages.Interfaces;

public interface IStaticDataLoader
{
    Task<string> GetAsync(Uri uri);
}
