/*
 * Fetches a VersionConfig for an installation, given its IKeyDirectories layout.
 */
using SyncClientUpdater.FileSystem;

namespace SyncClientUpdater.Config;

internal interface IVersionConfigProvider
{
    VersionConfig FetchConfig(IKeyDirectories keyDirectories);
}
