/*
 * Produces a new GTMModel on each call. The options snapshot is mapped through AutoMapper, and
 * then ServerTime is stamped from IDateTimeService, because the profile ignores that member.
 */
using AutoMapper;

using Microsoft.Extensions.Options;

using Mivolin.Application.Common.Interfaces;
using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Services;

public class GTMService : IGTMService
{
    /// <summary>
    /// Despite its name, this field holds the GTMOptions value, which is read once at construction.
    /// </summary>
    private readonly GTMOptions tokensOptions;
    private readonly IMapper mapper;
    private readonly IDateTimeService dateTimeService;

    public GTMService(IOptions<GTMOptions> tokensOptions, IMapper mapper, IDateTimeService dateTimeService)
    {
        this.tokensOptions = tokensOptions.Value;
        this.mapper = mapper;
        this.dateTimeService = dateTimeService;
    }

    public GTMModel GetModel()
    {
        var model = mapper.Map<GTMModel>(tokensOptions);
        // Stamped after mapping, because the profile excludes ServerTime from the map.
        model.ServerTime = dateTimeService.Now;
        return model;
    }
}
