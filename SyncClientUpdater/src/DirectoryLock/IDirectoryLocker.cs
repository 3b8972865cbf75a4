/*
 * A single operation that locks an absolute directory so that only administrators may write to it.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.DirectoryLock;

internal interface IDirectoryLocker
{
    void LockDirectoryForAdminOnlyWrites(AbsoluteDirectory directory);
}
