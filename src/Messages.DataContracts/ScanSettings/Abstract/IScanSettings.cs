/*
 * The scan settings that ProjectSettingsValidator reads.
 */
using AI.Domain.SettingsFile;

namespace Messages.DataContracts.ScanSettings.Abstract
{
    public interface IScanSettings
    {
        CommonSettings Common { get; }

        DotNetSettings DotNet { get; }
    }
}
