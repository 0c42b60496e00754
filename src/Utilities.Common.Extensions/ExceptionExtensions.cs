/*
 * Looks through an exception and its inner exceptions for a given kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Utilities.Common.Extensions
{
    public static class ExceptionExtensions
    {
        public static bool IsCanceledException(this Exception exception)
        {
            OperationCanceledException canceled = null;
            return exception.TryGetExceptionOfType(ref canceled);
        }

        /// <summary>
        /// Finds the first exception of type T in the chain, aggregate members included.
        /// </summary>
        public static bool TryGetExceptionOfType<T>(this Exception exception, ref T found)
            where T : Exception
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is T match)
                {
                    found = match;
                    return true;
                }

                if (current is AggregateException aggregate)
                {
                    foreach (var inner in aggregate.InnerExceptions)
                    {
                        if (inner.TryGetExceptionOfType(ref found))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
