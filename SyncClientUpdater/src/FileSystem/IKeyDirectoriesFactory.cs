/*
 * Builds and prepares the IKeyDirectories layout for an installation root directory.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem;

internal interface IKeyDirectoriesFactory
{
    IKeyDirectories CreateAndPrepare(AbsoluteDirectory installationRoot);
}
