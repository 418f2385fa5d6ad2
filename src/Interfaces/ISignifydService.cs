/*
 * Declares a single call that builds the Signifyd data for a page.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface ISignifydService
{
    SignifydModel GetModel();
}
