/*
 * Declares a parameterless method that returns a ZDModel built by its implementation.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface IZDService
{
    ZDModel GetModel();
}
