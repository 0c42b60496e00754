/*
 * Settings shared by every language.
 */
using Messages.DataContracts.PmTaint;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile
{
    public class CommonSettings
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ProgrammingLanguage ProgrammingLanguage { get; set; }
    }
}
