/*
 * Returns a new ZDModel mapped straight from ZDOptions. No members are filled in after mapping.
 */
using AutoMapper;

using Microsoft.Extensions.Options;

using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Services;

public class ZDService : IZDService
{
    private readonly ZDOptions options;
    private readonly IMapper mapper;

    public ZDService(IMapper mapper, IOptions<ZDOptions> options)
    {
        this.mapper = mapper;
        // Options are read once here, so this instance does not see later changes.
        this.options = options.Value;
    }

    public ZDModel GetModel()
    {
        return mapper.Map<ZDModel>(options);
    }
}
