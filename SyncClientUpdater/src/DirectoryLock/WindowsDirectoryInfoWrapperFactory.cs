/*
 * Creates a new WindowsDirectoryInfoWrapper on each call, so callers depend only on the factory
 * and wrapper interfaces.
 */
using JetBrains.Annotations;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.DirectoryLock;

[UsedImplicitly]
class WindowsDirectoryInfoWrapperFactory : IWindowsDirectoryInfoWrapperFactory
{
    public IWindowsDirectoryInfoWrapper Create(AbsoluteDirectory absoluteDirectory)
    {
        return new WindowsDirectoryInfoWrapper(absoluteDirectory);
    }
}
