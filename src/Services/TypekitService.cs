/*
 * Returns a new TypekitModel mapped straight from TypekitOptions. The profile ignores no members,
 * so nothing is set afterwards.
 */
using AutoMapper;

using Microsoft.Extensions.Options;

using Mivolin.Pages.Interfaces;
using Mivolin.Pages.Models;
using Mivolin.Pages.Options;

namespace Mivolin.Pages.Services;

public class TypekitService : ITypekitService
{
    private readonly IMapper mapper;
    private readonly TypekitOptions options;

    public TypekitService(IMapper mapper, IOptions<TypekitOptions> options)
    {
        this.mapper = mapper;
        // Options are read once here, so this instance does not see later configuration changes.
        this.options = options.Value;
    }

    public TypekitModel GetModel()
    {
        return mapper.Map<TypekitModel>(options);
    }
}
