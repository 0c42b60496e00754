/*
 * Raised by SettingsFileService and ProjectSettingsValidator for unparsable, schema-invalid or
 * inconsistent settings; GetErrorExitCode maps it to exit code 5.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class InvalidSettingsException : Exception
    {
        public InvalidSettingsException(string message)
            : base(message)
        {
        }

        public InvalidSettingsException(string message, Exception exception)
            : base(message, exception)
        {
        }
    }
}
