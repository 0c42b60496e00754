/*
 * Signals that a project could not be found, optionally with the cause; GetErrorExitCode maps it
 * to exit code 4.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class ProjectNotFoundException : Exception
    {
        public ProjectNotFoundException(string message)
            : base(message)
        {
        }

        public ProjectNotFoundException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
