namespace SyncClientUpdater.FileSystem;

/// <summary>
/// The key directories of the updater's own installation, where the override config is read.
/// </summary>
internal interface IApplicationRootKeyDirectories : IKeyDirectories
{
}
