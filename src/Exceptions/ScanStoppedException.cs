/*
 * Signals a stopped scan; GetErrorExitCode gives it exit code 100, the same as
 * FailedScanException.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class ScanStoppedException : Exception
    {
        public ScanStoppedException(string message) : base(message)
        {
        }
    }
}
