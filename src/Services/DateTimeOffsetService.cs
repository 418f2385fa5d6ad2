using Mivolin.Application.Common.Interfaces;

namespace Mivolin.Pages.Services;

/// <summary>
/// The latest offset date, used as a cookie expiry that never comes.
/// </summary>
public sealed class DateTimeOffsetService : IDateTimeOffsetService
{
    public DateTimeOffset MaxValue => DateTimeOffset.MaxValue;
}
