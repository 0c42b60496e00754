/*
 * Signals a failure to send a report by email, with message-less, message and wrapping
 * constructors; GetErrorExitCode maps it to exit code 7.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class ReportEmailSendingException : Exception
    {
        public ReportEmailSendingException()
        {
        }

        public ReportEmailSendingException(string message)
            : base(message)
        {
        }

        public ReportEmailSendingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
