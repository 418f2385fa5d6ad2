/*
 * Returns a new VWOModel mapped straight from VWOOptions. No members are filled in after mapping.
 */
using AutoMapper;

using Microsoft.Extensions.Options;

using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Services;

public class VWOService : IVWOService
{
    private readonly VWOOptions options;
    private readonly IMapper mapper;

    public VWOService(IOptions<VWOOptions> options, IMapper mapper)
    {
        // Options are read once here, so this instance does not see later changes.
        this.options = options.Value;
        this.mapper = mapper;
    }

    public VWOModel GetModel()
    {
        return mapper.Map<VWOModel>(options);
    }
}
