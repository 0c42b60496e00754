/*
 * Signals a rejected server certificate, with the usual exception constructors; GetErrorExitCode
 * maps it to exit code 24.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    [Serializable]
    public sealed class InvalidServerCertificateException : Exception
    {
        public InvalidServerCertificateException()
        {
        }

        public InvalidServerCertificateException(string message)
            : base(message)
        {
        }

        public InvalidServerCertificateException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor paired with [Serializable]; the base class restores the
        /// message and inner exception from info.
        /// </summary>
        public InvalidServerCertificateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
