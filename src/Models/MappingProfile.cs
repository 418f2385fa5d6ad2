/*
 * Registers AutoMapper maps from each options class to its matching model. The services map their
 * bound options through these maps, then fill in any ignored members themselves.
 */
using AutoMapper;

using Mivolin.Pages.Options;

namespace Mivolin.Pages.Models
{
    public sealed class MappingProfile : Profile
    {
        public MappingProfile()
        {
            // ServerTime is ignored here because GTMService and GAService set it from
            // IDateTimeService after mapping.
            CreateMap<GTMOptions, GTMModel>()
                .ForMember(t => t.ServerTime, o => o.Ignore());

            CreateMap<GAOptions, GAModel>()
                .ForMember(t => t.ServerTime, o => o.Ignore());

            CreateMap<ZDOptions, ZDModel>();
            CreateMap<TypekitOptions, TypekitModel>();

            // These three members stay at their defaults after mapping and must be set by whoever
            // maps SignifydOptions.
            CreateMap<SignifydOptions, SignifydModel>()
                .ForMember(t => t.SessionId, o => o.Ignore())
                .ForMember(t => t.SHA1EmailHash, o => o.Ignore())
                .ForMember(t => t.AccountId, o => o.Ignore());

            CreateMap<VWOOptions, VWOModel>();

            CreateMap<CriteoOptions, CriteoModel>()
                .ForMember(t => t.EmailHash, o => o.Ignore());
        }
    }
}
