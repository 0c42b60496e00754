/*
 * Maps a 1.0 settings file to the 1.1 model.
 */
using AutoMapper;

namespace AI.Domain.SettingsFile
{
    public class SettingsFileProfile : Profile
    {
        public SettingsFileProfile()
        {
            CreateMap<PreviousSettingFile, CommonSettings>();
            CreateMap<PreviousSettingFile, DotNetSettings>();
            CreateMap<PreviousSettingFile, AiprojSettingsFile>()
                .ForMember(x => x.Version, o => o.MapFrom(_ => "1.1"))
                .ForMember(x => x.Common, o => o.MapFrom(x => x))
                .ForMember(x => x.DotNet, o => o.MapFrom(x => x));
        }
    }
}
