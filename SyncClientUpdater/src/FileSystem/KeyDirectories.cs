/*
 * Holds the installation root and fixed relative folders beneath it: config, packages, and the new
 * and current package folders nested inside packages. Only the root varies per instance; the
 * extensions join these parts into absolute paths.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem
{
    internal class KeyDirectories : IKeyDirectories
    {
        public KeyDirectories(AbsoluteDirectory installationRoot)
        {
            InstallationRoot = installationRoot;
            Config = RelativeDirectory.FromPath("config");
            Packages = RelativeDirectory.FromPath("packages");
            NewPackage = RelativeDirectory.FromPath("packages/new");
            CurrentPackage = RelativeDirectory.FromPath("packages/current");
        }

        public AbsoluteDirectory InstallationRoot { get; }

        public RelativeDirectory Config { get; }

        public RelativeDirectory Packages { get; }

        public RelativeDirectory NewPackage { get; }

        public RelativeDirectory CurrentPackage { get; }

        public OverrideKey OverrideKey => OverrideKey.FileSystemFeedDirectory;
    }
}
