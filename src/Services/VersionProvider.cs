/*
 * Hands BaseVersionProvider the folder of the entry assembly's file, read once in the constructor,
 * and supplies fixed installer and client component names.
 */
using AI.Common.PathUtils;
using AI.ScanAgent.Common.Abstract;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace AI.ScanAgent.Common.Services
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class VersionProvider : BaseVersionProvider
    {
        public VersionProvider()
            : base(SystemPathTools.AsPath(Assembly.GetEntryAssembly().Location).GetDirectoryPath())
        {
        }

        protected override string InstallerComponentName => "ApplicationInspector";

        protected override string ClientComponentName => "AI.UX";
    }
}
