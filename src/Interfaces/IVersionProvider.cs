/*
 * Exposes the installer, client and all known component versions; BaseVersionProvider implements
 * it.
 */
using System.Collections.Generic;
using Messages.DataContracts;

namespace AI.ScanAgent.Common.Interfaces
{
    public interface IVersionProvider
    {
        ComponentVersion InstallerVersion { get; }

        ComponentVersion ClientVersion { get; }

        IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions();
    }
}
