/*
 * Creates an IWindowsDirectoryInfoWrapper for a given absolute directory.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.DirectoryLock;

internal interface IWindowsDirectoryInfoWrapperFactory
{
    IWindowsDirectoryInfoWrapper Create(AbsoluteDirectory absoluteDirectory);
}
