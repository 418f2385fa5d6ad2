/*
 * Declares a parameterless method that returns a TypekitModel built by its implementation.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface ITypekitService
{
    TypekitModel GetModel();
}
