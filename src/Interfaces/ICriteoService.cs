/*
 * Declares one method that returns a CriteoModel carrying the given emailHash.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface ICriteoService
{
    CriteoModel GetModel(string emailHash);
}
