using Mivolin.Application.Common.Interfaces;

namespace Mivolin.Pages.Services;

/// <summary>
/// A new random id on each call.
/// </summary>
public sealed class GuidService : IGuidService
{
    public Guid NewGuid() => Guid.NewGuid();
}
