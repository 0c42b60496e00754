/*
 * Null-tolerant collection checks.
 */
using System.Collections.Generic;

namespace Utilities.Common.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// A null collection counts as empty, so callers need no separate null check.
        /// </summary>
        public static bool IsEmpty<T>(this ICollection<T> collection) => collection == null || collection.Count == 0;
    }
}
