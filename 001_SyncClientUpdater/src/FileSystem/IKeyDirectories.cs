using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem;

/// <summary>
/// Only InstallationRoot is absolute. The other directories are relative paths.
/// </summary>
internal interface IKeyDirectories
{
    AbsoluteDirectory InstallationRoot { get; }
    RelativeDirectory Config { get; }
    RelativeDirectory Packages { get; }
    RelativeDirectory NewPackage { get; }
    RelativeDirectory CurrentPackage { get; }
}
