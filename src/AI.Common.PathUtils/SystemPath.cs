/*
 * A file-system path held as text; the default value is the empty path.
 */
using System;
using System.IO;
using System.Reflection;

namespace AI.Common.PathUtils
{
    public readonly struct SystemPath : IEquatable<SystemPath>
    {
        private readonly string _value;

        private string Value => _value ?? string.Empty;

        public SystemPath(string value)
        {
            _value = value;
        }

        public static SystemPath GetCurrentDirectory() => new SystemPath(Directory.GetCurrentDirectory());

        public static SystemPath GetExecutingDirectory() => new SystemPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

        public bool IsEmpty() => string.IsNullOrEmpty(Value);

        public bool IsValid() => !IsEmpty() && Value.IndexOfAny(Path.GetInvalidPathChars()) < 0;

        public bool IsRooted() => Path.IsPathRooted(Value);

        public SystemPath GetFullPath() => IsEmpty() ? this : new SystemPath(Path.GetFullPath(Value));

        public SystemPath GetDirectoryPath() => new SystemPath(Path.GetDirectoryName(Value.TrimEnd('/', '\\')));

        public string GetName() => Path.GetFileName(Value.TrimEnd('/', '\\'));

        public string GetNameWithoutExtension() => Path.GetFileNameWithoutExtension(Value);

        public SystemPath Append(string part) => new SystemPath(Path.Combine(Value, part));

        public SystemPath Append(SystemPath part) => Append(part.Value);

        public bool FileExists() => File.Exists(Value);

        public bool DirectoryExists() => Directory.Exists(Value);

        public bool Exists(out bool isDirectory)
        {
            isDirectory = DirectoryExists();
            return isDirectory || FileExists();
        }

        public SystemPath EnsureTrailingSlash() => Value.EndsWith(Path.DirectorySeparatorChar) ? this : new SystemPath(Value + Path.DirectorySeparatorChar);

        public SystemPath TrimTrailingSlashes() => Value.Length > 1 ? new SystemPath(Value.TrimEnd('/', '\\')) : this;

        public SystemPath TrimStartCurrentDirectoryNotation()
        {
            var value = Value;
            while (value.StartsWith("./") || value.StartsWith(".\\"))
            {
                value = value.Substring(2);
            }

            return new SystemPath(value);
        }

        public SystemPath OrIfEmpty(SystemPath other) => IsEmpty() ? other : this;

        public Stream OpenFile(FileMode mode, FileAccess access) => File.Open(Value, mode, access);

        public bool Equals(SystemPath other) => string.Equals(Value.TrimEnd('/', '\\'), other.Value.TrimEnd('/', '\\'), StringComparison.Ordinal);

        public bool Equals(string other) => Equals(new SystemPath(other));

        public override bool Equals(object obj) => obj is SystemPath other && Equals(other);

        public override int GetHashCode() => Value.TrimEnd('/', '\\').GetHashCode();

        public override string ToString() => Value;
    }
}
