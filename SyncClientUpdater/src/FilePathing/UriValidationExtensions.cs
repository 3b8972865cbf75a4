/*
 * Guard methods that throw when a Uri is not of the expected kind; the path types call them in
 * their constructors.
 */
using System;

namespace SyncClientUpdater.FilePathing
{
    internal static class UriValidationExtensions
    {
        public static void MustBeFile(this Uri uri)
        {
            // Uri.IsFile throws InvalidOperationException for a relative Uri, so this check raises
            // the same exception type first with a clearer message.
            if (!uri.IsAbsoluteUri)
            {
                throw new InvalidOperationException(
                    "Relative URL cannot be in file scheme."
                );
            }

            if (!uri.IsFile)
            {
                throw new ArgumentException("URI scheme must be file.", nameof(uri));
            }
        }

        public static void MustBeRelative(this Uri uri)
        {
            if (uri.IsAbsoluteUri)
            {
                throw new ArgumentException("URI must be relative.", nameof(uri));
            }
        }

        public static void MustBeAbsolute(this Uri uri)
        {
            if (!uri.IsAbsoluteUri)
            {
                throw new ArgumentException("URI must be absolute.", nameof(uri));
            }
        }
    }
}
