/*
 * An .aiproj settings file of format 1.1.
 */
using Messages.DataContracts.ScanSettings.Abstract;

namespace AI.Domain.SettingsFile
{
    public class AiprojSettingsFile : IScanSettings
    {
        public string Version { get; set; } = "1.1";

        public string ProjectName { get; set; }

        public CommonSettings Common { get; set; } = new CommonSettings();

        public DotNetSettings DotNet { get; set; }
    }
}
