/*
 * Reads component versions from versions.json in a given directory, which defaults to the current
 * execution directory when empty. It adds the entry assembly version under "ApplicationInspector"
 * and caches the dictionary for the instance's lifetime. Subclasses supply the installer and
 * client component names, which the two properties look up in that dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AI.ScanAgent.Common.Interfaces;
using AI.Common.PathUtils;
using Messages.DataContracts;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.Abstract
{
    public abstract class BaseVersionProvider : IVersionProvider
    {
        private readonly SystemPath _versionsDirectoryPath;
        private IReadOnlyDictionary<string, ComponentVersion> _componentVersions;

        protected BaseVersionProvider(SystemPath versionsDirectoryPath = default)
        {
            _versionsDirectoryPath = versionsDirectoryPath.OrIfEmpty(PathKeeper.CurrentExecutionDirectory);
        }

        /// <summary>
        /// Null when the installer key is missing. The == true comparison also covers a null
        /// dictionary.
        /// </summary>
        public ComponentVersion InstallerVersion => GetComponentVersions()?.TryGetValue(InstallerComponentName, out var installerVersion) == true
            ? installerVersion
            : null;

        public ComponentVersion ClientVersion => GetComponentVersions()?.TryGetValue(ClientComponentName, out var clientVersion) == true
            ? clientVersion
            : null;

        protected abstract string InstallerComponentName { get; }

        protected abstract string ClientComponentName { get; }

        public IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions()
        {
            // After the first call that reads the file, the same cached dictionary is returned and
            // the file is not read again.
            if (_componentVersions != null)
            {
                return _componentVersions;
            }

            var versionsFilePath = _versionsDirectoryPath.Append("versions.json");
            
            var result = new Dictionary<string, ComponentVersion>();

            if (versionsFilePath.FileExists())
            {
                using var reader = new StreamReader(versionsFilePath.OpenFile(FileMode.Open, FileAccess.Read));
                
                var jsonSerializer = new JsonSerializer();
                // The file is read as a flat JSON object of string values; OrEmpty below turns a
                // null result into no entries.
                var versionsDictionary = jsonSerializer.Deserialize(reader,
                    typeof(IDictionary<string, string>)) as IDictionary<string, string>;
                foreach (var keyValuePair in versionsDictionary.OrEmpty())
                {
                    // TryAdd keeps the first value for a key. This also means the
                    // ApplicationInspector entry below is added only when versions.json does not
                    // already supply one.
                    result.TryAdd(keyValuePair.Key, new ComponentVersion(keyValuePair.Key, keyValuePair.Value));
                }
            }

            // Null when there is no entry assembly or it has no version.
            var applicationInspectorVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
            result.TryAdd("ApplicationInspector", new ComponentVersion("ApplicationInspector", applicationInspectorVersion));

            return _componentVersions = result;
        }
    }
}
