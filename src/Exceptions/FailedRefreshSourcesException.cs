/*
 * Signals a failure to refresh sources, optionally wrapping the cause; GetErrorExitCode maps it to
 * exit code 33, and a subclass would get 1000.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class FailedRefreshSourcesException : Exception
    {
        public FailedRefreshSourcesException(string message)
            : base(message)
        {
        }

        public FailedRefreshSourcesException(string message, Exception inner) :
            base(message, inner)
        {
        }
    }
}
