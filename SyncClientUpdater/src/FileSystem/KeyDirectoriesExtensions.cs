/*
 * Resolves the key directories and config file paths against the installation root, and prepares
 * the folder layout on disk through IFileSystem.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem
{
    internal static class KeyDirectoriesExtensions
    {
        public static AbsoluteDirectory PackageAbsoluteDirectory(
            this IKeyDirectories keyDirectories
        ) =>
            keyDirectories.InstallationRoot + keyDirectories.Packages;

        public static AbsoluteDirectory CurrentPackageAbsoluteDirectory(
            this IKeyDirectories keyDirectories
        ) =>
            keyDirectories.InstallationRoot + keyDirectories.CurrentPackage;

        public static AbsoluteDirectory NewPackageAbsoluteDirectory(
            this IKeyDirectories keyDirectories
        ) =>
            keyDirectories.InstallationRoot + keyDirectories.NewPackage;

        public static AbsoluteDirectory ConfigAbsoluteDirectory(
            this IKeyDirectories keyDirectories
        ) =>
            keyDirectories.InstallationRoot + keyDirectories.Config;

        /// <summary>
        /// Operators apply left to right: root plus Config gives an AbsoluteDirectory, and adding
        /// the FileName gives a FilePath such as '&lt;root&gt;/config/version.json'.
        /// </summary>
        public static FilePath VersionConfigAbsolutePath(this IKeyDirectories keyDirectories) =>
            keyDirectories.InstallationRoot + keyDirectories.Config + (FileName)"version.json";

        public static FilePath OverrideConfigAbsolutePath(this IKeyDirectories keyDirectories) =>
            keyDirectories.InstallationRoot + keyDirectories.Config + (FileName)"overrideConfig.json";

        public static void Prepare(this IKeyDirectories keyDirectories, IFileSystem fileSystem)
        {
            // The new package folder goes through DeleteIfExists before anything else and
            // CreateIfNotExists last, so whatever it held before this call is not kept.
            fileSystem.DeleteIfExists(keyDirectories.NewPackageAbsoluteDirectory());
            // Parents come before children: root, then config and packages, then the two package
            // folders nested in packages.
            fileSystem.CreateIfNotExists(keyDirectories.InstallationRoot);
            fileSystem.CreateIfNotExists(keyDirectories.ConfigAbsoluteDirectory());
            fileSystem.CreateIfNotExists(keyDirectories.PackageAbsoluteDirectory());
            fileSystem.CreateIfNotExists(keyDirectories.CurrentPackageAbsoluteDirectory());
            fileSystem.CreateIfNotExists(keyDirectories.NewPackageAbsoluteDirectory());
        }
    }
}
