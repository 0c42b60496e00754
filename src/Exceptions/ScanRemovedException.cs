/*
 * Signals that a scan was removed, with or without a message; GetErrorExitCode maps it to exit
 * code 13.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class ScanRemovedException : Exception
    {
        public ScanRemovedException()
        {
        }

        public ScanRemovedException(string message) : base(message)
        {
        }
    }
}
