/*
 * Signals invalid policies with a message only; GetErrorExitCode turns it into exit code 17.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class InvalidPoliciesException : Exception
    {
        public InvalidPoliciesException(string message)
            : base(message)
        {
        }
    }
}
