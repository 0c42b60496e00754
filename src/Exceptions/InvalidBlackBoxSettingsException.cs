/*
 * Signals invalid black-box settings, optionally wrapping the cause; GetErrorExitCode maps it to
 * exit code 35, and a subclass would get 1000.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class InvalidBlackBoxSettingsException : Exception
    {
        public InvalidBlackBoxSettingsException(string message)
            : base(message)
        {
        }

        public InvalidBlackBoxSettingsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
