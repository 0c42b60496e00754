/*
 * A DirectoryNotFoundException whose message is only the missing folder's path text;
 * GetErrorExitCode maps it to exit code 2.
 */
using AI.Common.PathUtils;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public class MyDirectoryNotFoundException : DirectoryNotFoundException
    {
        public MyDirectoryNotFoundException(SystemPath folder)
            : base($"{folder}")
        {
        }
    }
}
