/*
 * Signals that the project was deleted, using an empty message in the parameterless form;
 * GetErrorExitCode maps it to 13, shared with removed and dequeued scans.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class ProjectDeletedException : Exception
    {
        public ProjectDeletedException()
            : this(string.Empty)
        {
        }

        public ProjectDeletedException(string message)
            : base(message)
        {
        }
    }
}
