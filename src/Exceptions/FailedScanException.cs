/*
 * Signals a failed scan with a message only; GetErrorExitCode maps it to 100, the same code as
 * ScanStoppedException.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class FailedScanException : Exception
    {
        public FailedScanException(string message)
            : base(message)
        {
        }
    }
}
