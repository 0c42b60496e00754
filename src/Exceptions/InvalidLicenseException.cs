/*
 * Signals a license problem, optionally wrapping the underlying exception; GetErrorExitCode maps
 * it to exit code 3.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException(string message) : base(message)
        {
        }

        public InvalidLicenseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
