/*
 * Raised when the server address does not parse; ScanConsoleRunner maps it to exit code 25.
 */
using System;

namespace Messages.Exceptions
{
    public sealed class InvalidServerUriException : Exception
    {
        public InvalidServerUriException(string message)
            : base(message)
        {
        }
    }
}
