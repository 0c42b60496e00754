using System.Threading.Tasks;
using AI.Domain.SettingsFile;
using Newtonsoft.Json.Linq;

namespace AI.ScanAgent.Common.Interfaces
{
    /// <summary>
    /// Represents service to process verification and conversion of Settings file
    /// </summary>
    public interface ISettingsFileService
    {
        /// <summary>
        /// Parses settings file content
        /// </summary>
        /// <param name="json">Settings file content</param>
        /// <returns>Parsed settings</returns>
        JObject ParseJson(string json);

        /// <summary>
        /// Determines whether settings file version is current
        /// </summary>
        /// <param name="jSettings">Contains data form settings file</param>
        /// <returns><c>true</c> if settings file version is current or <c>false</c> otherwise</returns>
        bool IsCurrentVersion(JObject jSettings);

        /// <summary>
        /// Converts settings to current version
        /// </summary>
        /// <param name="jSettings">Contains data form settings file</param>
        /// <returns>Settings file with current version</returns>
        JObject ConvertToCurrentVersion(JObject jSettings);

        /// <summary>
        /// Validates settings file by settings file schema.
        /// </summary>
        /// <param name="json">Settings file content</param>
        Task ValidateSettingsFileAsync(string json);
    }
}
