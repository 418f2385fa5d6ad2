/*
 * Builds a new CriteoModel on each call by mapping CriteoOptions through AutoMapper, then setting
 * the caller's email hash, which the map leaves unset.
 */
using AutoMapper;

using Microsoft.Extensions.Options;

using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Services;

public class CriteoService : ICriteoService
{
    private readonly CriteoOptions options;
    private readonly IMapper mapper;

    public CriteoService(IOptions<CriteoOptions> options, IMapper mapper)
    {
        // Options are read once here, so this instance does not see later configuration changes.
        this.options = options.Value;
        this.mapper = mapper;
    }

    public CriteoModel GetModel(string emailHash)
    {
        var model = mapper.Map<CriteoModel>(options);
        model.EmailHash = emailHash;
        return model;
    }
}
