using Mivolin.Application.Common.Interfaces;

namespace Mivolin.Pages.Services;

/// <summary>
/// The server's local clock.
/// </summary>
public sealed class DateTimeService : IDateTimeService
{
    public DateTime Now => DateTime.Now;
}
