/*
 * Declares a parameterless method that returns a VWOModel built by its implementation.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface IVWOService
{
    VWOModel GetModel();
}
