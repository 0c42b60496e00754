/*
 * Checks, for .NET languages only, that the path set for the chosen .NET project type lies inside
 * the scan target, and throws InvalidSettingsException (exit code 5) when it does not. Solution
 * projects check SolutionFile as a file and WebSite projects check WebSiteFolder as a folder. An
 * empty setting or NotSpecified skips the check, and any other project type is rejected.
 */
using AI.Common.PathUtils;
using AI.Domain.ScanSettings.Enums;
using AI.ScanAgent.Common.Exceptions;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings.Abstract;
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Helpers
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public static class ProjectSettingsValidator
    {
        public static void ValidateDependentSettingsForScanTarget(IScanSettings scanSettings, SystemPath scanTarget)
        {
            // A target that exists as a file makes NestedPathExists compare names; a missing
            // target counts as a directory, so lookups under it simply fail.
            bool isFileTarget = scanTarget.Exists(out bool isDirectory) && !isDirectory;

            if (scanSettings.Common.ProgrammingLanguage.IsDotNetLanguage())
            {
                switch (scanSettings.DotNet.ProjectType)
                {
                    case DotNetProjectType.Solution:
                        SystemPath rootSln = SystemPathTools.AsPath(scanSettings.DotNet.SolutionFile).TrimStartCurrentDirectoryNotation();
                        if (!rootSln.IsEmpty())
                        {
                            if (rootSln.IsRooted())
                            {
                                // Only relative paths are accepted because they are resolved
                                // against the scan target.
                                throw new InvalidSettingsException("Absolute path for solution file not supported: SolutionFile");
                            }

                            if (!NestedPathExists(scanTarget, rootSln, false))
                            {
                                throw new InvalidSettingsException($"Solution file not exists: {rootSln}");
                            }
                        }

                        break;
                    case DotNetProjectType.WebSite:
                        SystemPath rootWeb = SystemPathTools.AsPath(scanSettings.DotNet.WebSiteFolder).TrimStartCurrentDirectoryNotation();
                        if (!rootWeb.IsEmpty())
                        {
                            if (rootWeb.IsRooted())
                            {
                                throw new InvalidSettingsException("Absolute path for web site folder not supported: WebSiteFolder");
                            }

                            if (!NestedPathExists(scanTarget, rootWeb, true))
                            {
                                throw new InvalidSettingsException($"Web site folder not exists: {rootWeb}");
                            }
                        }

                        break;

                    case DotNetProjectType.NotSpecified:
                        break;
                    default:
                        // Reached for any project type other than the three handled above.
                        throw new InvalidSettingsException("Please set project type first");
                }
            }

            // With a file target, the setting must equal the name GetName gives for the target.
            // Otherwise it is appended to the target and checked with DirectoryExists or
            // FileExists, depending on nestedPathIsDirectory.
            bool NestedPathExists(SystemPath root, SystemPath nestedPath, bool nestedPathIsDirectory)
            {
                SystemPath cleanNested = nestedPath.TrimStartCurrentDirectoryNotation();
                if (isFileTarget)
                {
                    return cleanNested.Equals(root.GetName());
                }

                var combined = root.Append(cleanNested);
                return nestedPathIsDirectory ? combined.DirectoryExists() : combined.FileExists();
            }
        }
    }
}
