/*
 * Thrown by SettingsFileService when a settings file version falls outside 1.0 to 1.1;
 * GetErrorExitCode maps it to exit code 36.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class InvalidProjectSettingsVersionException : Exception
    {
        public InvalidProjectSettingsVersionException(string message) : base(message)
        {
        }

        public InvalidProjectSettingsVersionException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
