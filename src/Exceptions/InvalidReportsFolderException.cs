/*
 * Signals an unusable reports folder, optionally wrapping the cause; GetErrorExitCode maps it to
 * exit code 9.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class InvalidReportsFolderException : Exception
    {
        public InvalidReportsFolderException(string message)
            : base(message)
        {
        }

        public InvalidReportsFolderException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
