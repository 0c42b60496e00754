/*
 * Carries a process exit code, with the code's decimal text as the message, so 5 gives "5". The
 * code stays settable after construction, and GetErrorExitCode does not list this type, so it
 * yields 1000 for it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class EnvironmentExitException : Exception
    {
        public EnvironmentExitException(int exitCode)
            : base(exitCode.ToString())
        {
            ExitCode = exitCode;
        }

        public EnvironmentExitException(int exitCode, Exception innerException)
            : base(exitCode.ToString(), innerException)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; set; }
    }
}
