/*
 * Binds a file path string to a validated absolute file URI made of an AbsoluteDirectory and a
 * FileName, and splits path strings into those two parts. From and Deconstruct both run
 * ValidateAndSplit first and then bind the pieces, wrapping any binding failure in
 * FilePathBindingException; equality and hashing go through the stored Uri.
 */
using System;
using System.IO;

namespace SyncClientUpdater.FilePathing
{
    internal class FilePath : IEquatable<FilePath>
    {
        internal FilePath(AbsoluteDirectory directory, FileName fileName)
        {
            // The directory's string already ends in a separator, so Combine just appends the
            // name; the result must parse as an absolute file URI or the constructor throws.
            var path = Path.Combine(directory.ToString(), fileName.ToString());
            Uri = new Uri(path, UriKind.Absolute);
            Uri.MustBeFile();
            Directory = directory;
            FileName = fileName;
        }

        public AbsoluteDirectory Directory { get; }

        public FileName FileName { get; }

        private Uri Uri { get; }

        public static implicit operator string(FilePath filePath) => filePath.ToString();

        public static FilePath From(string absoluteFilePath)
        {
            // Runs outside the try, so its FilePathBindingException reaches the caller unwrapped;
            // only failures from the binding steps below get wrapped.
            var (name, directory) = ValidateAndSplit(absoluteFilePath);
            try
            {
                var fileName = FileName.From(name);
                return new FilePath(AbsoluteDirectory.FromPath(directory), fileName);
            }
            catch (Exception e)
            {
                throw new FilePathBindingException(absoluteFilePath, e);
            }
        }

        /// <summary>
        /// Not a C# deconstructor but a static helper that splits a relative path, e.g.
        /// 'sub/dir/a.txt' into the 'sub/dir' directory part and the name 'a.txt'; a bare name
        /// gives a blank directory part, which RelativeDirectory.FromPath maps to Current.
        /// </summary>
        public static (RelativeDirectory directory, FileName fileName) Deconstruct(
            string relativeFilePath
        )
        {
            var (name, directory) = ValidateAndSplit(relativeFilePath);
            try
            {
                var fileName = FileName.From(name);
                return (RelativeDirectory.FromPath(directory), fileName);
            }
            catch (Exception e)
            {
                throw new FilePathBindingException(relativeFilePath, e);
            }
        }

        public override string ToString() => Uri.LocalPath;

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

            // Exact type match, so an instance of a derived type never equals a FilePath.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((FilePath)obj);
        }

        public bool Equals(FilePath? other) => other is not null && Uri.Equals(other.Uri);

        /// <summary>
        /// Equivalent to implementation by <see cref="Uri"/>.
        /// </summary>
        public override int GetHashCode() => Uri.GetHashCode();

        private static (string name, string directory) ValidateAndSplit(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new FilePathBindingException(
                    filePath,
                    "It cannot be null or white space."
                );
            }

            var name = Path.GetFileName(filePath);
            var directory = Path.GetDirectoryName(filePath);
            // GetDirectoryName gives null for a root such as '/', so a path with no parent is
            // rejected here.
            if (directory is null)
            {
                throw new FilePathBindingException(
                    filePath,
                    "Directory of file path cannot be a root directory."
                );
            }

            return (name, directory);
        }
    }
}
