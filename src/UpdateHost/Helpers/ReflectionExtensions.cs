/*
 * Calls a public static method found by name alone, passing the arguments positionally; one
 * overload casts the result to T and the other returns it as object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace AI.ScanAgent.Common.UpdateHost.Helpers
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The cast unboxes value results, so an int result cannot be read as long.
        /// </summary>
        public static T InvokeStatic<T>(this Type type, string method, params object[] parameters)
        {
            var resultMethod = type.GetMethod(method);
            return (T)resultMethod.Invoke(null, parameters);
        }

        public static object InvokeStatic(this Type type, string method, params object[] parameters)
        {
            var resultMethod = type.GetMethod(method);
            return resultMethod.Invoke(null, parameters);
        }
    }
}
