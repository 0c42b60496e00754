/*
 * Signals that the project already has a scan running; GetErrorExitCode maps it to exit code 31.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class ProjectScanIsAlreadyRunningException : Exception
    {
        public ProjectScanIsAlreadyRunningException(string message)
            : base(message)
        {
        }
    }
}
