using System;
using System.Collections.Generic;
using System.IO;

namespace SyncClientUpdater.FilePathing
{
    /// <summary>
    /// The <see cref="ToString"/>-method returns with a directory separator at the end.
    /// </summary>
    internal class RelativeDirectory
    {
        private RelativeDirectory(Uri uri)
        {
            uri.MustBeRelative();
            Uri = uri;
        }

        /// <summary>
        /// Every read builds a new instance, which holds "." plus the platform separator.
        /// </summary>
        public static RelativeDirectory Current => FromPath(".");

        private Uri Uri { get; }

        public static IEqualityComparer<RelativeDirectory> GetDefaultComparer(
            AbsoluteDirectory relativeFrom
        ) => new RelativeDirectoryComparer(relativeFrom);

        public static RelativeDirectory FromPath(string path)
        {
            // Test scenario: "   "
            if (path.Trim().Length == 0)
            {
                return Current;
            }

            // Test scenario: '/some/where'. '/' is a rooted path.
            if (Path.IsPathRooted(path))
            {
                throw new FilePathBindingException(
                    path,
                    typeof(RelativeDirectory),
                    "Rooted relative path is not supported."
                );
            }

            try
            {
                // A relative Uri keeps the string as given. On Unix, "config" becomes "config/",
                // and ToString returns exactly that.
                return new RelativeDirectory(
                    new Uri(PathUtils.EnsureEndsInDirectorySeparator(path), UriKind.Relative)
                );
            }
            catch (Exception e)
            {
                throw new FilePathBindingException(path, e);
            }
        }

        public static RelativeDirectory operator +(RelativeDirectory left, RelativeDirectory right) =>
            left.Append(right);

        /// <summary>
        /// The combined string is passed back through FromPath, so the result is validated and
        /// separator-terminated again. The left side already ends in a separator, so none is added
        /// between the parts.
        /// </summary>
        public RelativeDirectory Append(RelativeDirectory rightHandSide)
        {
            var rawLeft = Uri.ToString();
            var rawRight = rightHandSide.Uri.ToString();
            return FromPath(Path.Combine(rawLeft, rawRight));
        }

        /// <summary>
        /// If this value is passed to a backend API which simply outputs the <see cref="ToString"/>-method of any type
        /// receiving the parameter, then the value will still be displayed nicely with the trailing directory separator
        /// character.
        /// </summary>
        public override string ToString() => Uri.ToString();
    }
}
