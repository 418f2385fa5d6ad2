/*
 * Declares a parameterless method that returns a GTMModel built by its implementation.
 */
using Mivolin.Pages.Models;

namespace Mivolin.Pages.Interfaces;

public interface IGTMService
{
    GTMModel GetModel();
}
