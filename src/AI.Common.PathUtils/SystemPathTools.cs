/*
 * Helpers that make SystemPath values from text and list the files of a folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace AI.Common.PathUtils
{
    public static class SystemPathTools
    {
        public static SystemPath AsPath(this string path) => new SystemPath(path);

        /// <summary>
        /// With extension true only files whose names have an extension are listed; paths keep
        /// their full names either way.
        /// </summary>
        public static IEnumerable<SystemPath> EnumerateFiles(SystemPath directory, bool extension = true, CancellationToken cancellationToken = default)
        {
            foreach (var file in Directory.EnumerateFiles(directory.ToString()).Where(f => !extension || Path.HasExtension(f)))
            {
                cancellationToken.ThrowIfCancellationRequested();
                yield return new SystemPath(file);
            }
        }
    }
}
