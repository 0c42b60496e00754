/*
 * An .aiproj settings file of format 1.0: the same settings laid flat.
 */
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.PmTaint;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile
{
    public class PreviousSettingFile
    {
        public string ProjectName { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public DotNetProjectType ProjectType { get; set; }

        public string SolutionFile { get; set; }

        public string WebSiteFolder { get; set; }
    }
}
