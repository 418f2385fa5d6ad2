/*
 * Declares a parameterless method that returns a GAModel built by its implementation.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface IGAService
{
    GAModel GetModel();
}
