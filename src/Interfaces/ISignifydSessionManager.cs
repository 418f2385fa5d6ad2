/*
 * Declares a single call that returns a session identifier as a string.
 */
namespace Mivolin.Pages.Interfaces;

public interface ISignifydSessionManager
{
    string GetSessionId();
}
