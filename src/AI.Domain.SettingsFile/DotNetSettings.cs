/*
 * Settings of a .NET project.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile
{
    public class DotNetSettings
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public DotNetProjectType ProjectType { get; set; }

        public string SolutionFile { get; set; }

        public string WebSiteFolder { get; set; }
    }
}
