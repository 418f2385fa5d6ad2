/*
 * Produces a new GAModel on each call. AutoMapper copies GAOptions into the model, and then
 * ServerTime is set from IDateTimeService because the profile ignores it.
 */
using AutoMapper;

using Microsoft.Extensions.Options;

using Mivolin.Application.Common.Interfaces;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Services;

public class GAService : IGAService
{
    private readonly IMapper mapper;
    private readonly IDateTimeService dateTimeService;
    private readonly GAOptions options;

    public GAService(IMapper mapper, IDateTimeService dateTimeService, IOptions<GAOptions> options)
    {
        this.mapper = mapper;
        this.dateTimeService = dateTimeService;
        // Options are read once at construction, so this instance does not see later configuration
        // changes.
        this.options = options.Value;
    }

    public GAModel GetModel()
    {
        var model = mapper.Map<GAModel>(options);
        // Set after mapping so that each model carries the time of this call rather than a value
        // copied from options.
        model.ServerTime = dateTimeService.Now;
        return model;
    }
}
