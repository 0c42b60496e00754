/*
 * Signals that a scan was taken out of the queue; it shares exit code 13 with
 * ScanRemovedException.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class ScanDequeuedException : Exception
    {
        public ScanDequeuedException(string message) : base(message)
        {
        }
    }
}
