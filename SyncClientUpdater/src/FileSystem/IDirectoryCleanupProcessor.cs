/*
 * Performs cleanup on a single absolute directory.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem;

internal interface IDirectoryCleanupProcessor
{
    void Cleanup(AbsoluteDirectory directory);
}
