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
    /// <summary>
    /// The override config entry that names a file-system feed for this installation.
    /// </summary>
    OverrideKey OverrideKey { get; }
}
