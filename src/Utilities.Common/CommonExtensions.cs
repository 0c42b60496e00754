/*
 * Null-tolerant helpers for strings and sequences.
 */
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Common
{
    public static class CommonExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// Gives an empty sequence for null, so a foreach or LINQ chain over it runs zero times
        /// instead of throwing.
        /// </summary>
        public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T> source) => source ?? Enumerable.Empty<T>();
    }
}
