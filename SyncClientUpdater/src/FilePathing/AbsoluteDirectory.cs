using System;
using CSharpFunctionalExtensions;
using SyncClientUpdater.FileSystem;

namespace SyncClientUpdater.FilePathing
{
    /// <summary>
    /// A file-scheme absolute directory. It is stored with a trailing separator, so relative
    /// directories and file names can be appended to it.
    /// </summary>
    internal class AbsoluteDirectory : IEquatable<AbsoluteDirectory>
    {
        private AbsoluteDirectory(Uri uri)
        {
            uri.MustBeFile();
            uri.MustBeAbsolute();
            Uri = uri;
        }

        private Uri Uri { get; }

        public static AbsoluteDirectory FromPath(string path)
        {
            try
            {
                // The trailing separator is required. Uri resolution replaces the last segment of
                // a base without one, so "C:\app" plus "config/" would give "C:\config\".
                return new AbsoluteDirectory(
                    new Uri(PathUtils.EnsureEndsInDirectorySeparator(path), UriKind.Absolute)
                );
            }
            catch (Exception e)
            {
                // Every failure is rethrown with the raw input attached. This includes a null path
                // and a non-file scheme such as an http URI.
                throw new FilePathBindingException(path, typeof(AbsoluteDirectory), e);
            }
        }

        /// <summary>
        /// Binds the path and creates the folder; a failure names the description.
        /// </summary>
        public static Result<AbsoluteDirectory> Create(IFileSystem fileSystem, string path, string description)
        {
            return Result.Try(() =>
                {
                    var directory = FromPath(path);
                    fileSystem.CreateIfNotExists(directory);
                    return directory;
                },
                exception => $"Failed to create the {description} '{path}': {exception.Message}");
        }

        public static FilePath operator +(AbsoluteDirectory left, FileName right) =>
            left.WithFile(right);

        public static AbsoluteDirectory operator +(AbsoluteDirectory left, RelativeDirectory right) =>
            left.Append(right);

        /// <summary>
        /// This depends on the base ending in a separator, which FromPath guarantees.
        /// </summary>
        public AbsoluteDirectory Append(RelativeDirectory rightHandSide) =>
            new(new Uri(Uri, rightHandSide.ToString()));

        public FilePath WithFile(FileName fileName) => new(this, fileName);

        /// <summary>
        /// If this value is passed to a backend API which simply outputs the <see cref="ToString"/>-method of any type
        /// receiving the parameter, then the value will still be displayed nicely with the trailing directory separator
        /// character.
        /// </summary>
        public override string ToString() => Uri.LocalPath;

        public static implicit operator string(AbsoluteDirectory absoluteDirectory) =>
            absoluteDirectory.ToString();

        public override bool Equals(object? obj)
        {
            if (null == obj)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((AbsoluteDirectory)obj);
        }

        public bool Equals(AbsoluteDirectory? other) => other is not null && Uri == other.Uri;

        /// <summary>
        /// Equivalent to implementation by <see cref="Uri"/>.
        /// </summary>
        public override int GetHashCode() => Uri.GetHashCode();
    }
}
