/*
 * Trims trailing whitespace and adds one separator if none ends the path, so Uri resolution treats
 * the last segment as a directory.
 */
using System.IO;

namespace SyncClientUpdater.FilePathing
{
    internal static class PathUtils
    {
        public static string EnsureEndsInDirectorySeparator(string path)
        {
            var trimmed = path.TrimEnd();
            return Path.EndsInDirectorySeparator(trimmed)
                ? trimmed
                : $"{trimmed}{Path.DirectorySeparatorChar}";
        }
    }
}
