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

        public SystemPath(string value)
        {
            _value = value ?? string.Empty;
        }

        public static SystemPath GetCurrentDirectory() => new SystemPath(Directory.GetCurrentDirectory());

        public static SystemPath GetExecutingDirectory() => new SystemPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

        public bool IsEmpty() => string.IsNullOrEmpty(_value);

        public bool IsValid() => !IsEmpty() && _value.IndexOfAny(Path.GetInvalidPathChars()) < 0;

        public bool IsRooted() => Path.IsPathRooted(_value);

        public SystemPath GetFullPath() => IsEmpty() ? this : new SystemPath(Path.GetFullPath(_value));

        public SystemPath GetDirectoryPath() => new SystemPath(Path.GetDirectoryName(_value.TrimEnd('/', '\\')));

        public string GetName() => Path.GetFileName(_value.TrimEnd('/', '\\'));

        public string GetNameWithoutExtension() => Path.GetFileNameWithoutExtension(_value);

        public SystemPath Append(string part) => new SystemPath(Path.Combine(_value, part));

        public SystemPath Append(SystemPath part) => Append(part._value);

        public bool FileExists() => File.Exists(_value);

        public bool DirectoryExists() => Directory.Exists(_value);

        public bool Exists(out bool isDirectory)
        {
            isDirectory = DirectoryExists();
            return isDirectory || FileExists();
        }

        public SystemPath EnsureTrailingSlash() => _value.EndsWith(Path.DirectorySeparatorChar) ? this : new SystemPath(_value + Path.DirectorySeparatorChar);

        public SystemPath TrimTrailingSlashes() => _value.Length > 1 ? new SystemPath(_value.TrimEnd('/', '\\')) : this;

        public SystemPath TrimStartCurrentDirectoryNotation()
        {
            var value = _value;
            while (value.StartsWith("./") || value.StartsWith(".\\"))
            {
                value = value.Substring(2);
            }

            return new SystemPath(value);
        }

        public SystemPath OrIfEmpty(SystemPath other) => IsEmpty() ? other : this;

        public Stream OpenFile(FileMode mode, FileAccess access) => File.Open(_value, mode, access);

        public bool Equals(SystemPath other) => string.Equals(_value.TrimEnd('/', '\\'), other._value.TrimEnd('/', '\\'), StringComparison.Ordinal);

        public bool Equals(string other) => Equals(new SystemPath(other));

        public override bool Equals(object obj) => obj is SystemPath other && Equals(other);

        public override int GetHashCode() => _value.TrimEnd('/', '\\').GetHashCode();

        public override string ToString() => _value ?? string.Empty;
    }
}
