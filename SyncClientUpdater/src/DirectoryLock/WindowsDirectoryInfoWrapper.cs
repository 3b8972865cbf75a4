/*
 * Wraps a DirectoryInfo for one absolute directory so that its access-control list can be read and
 * written through interfaces. GetAccessControl wraps the directory's current DirectorySecurity.
 * SetAccessControl asks the given wrapper to apply itself to this directory.
 */
using System.IO;
using System.Security.AccessControl;
using JetBrains.Annotations;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.DirectoryLock;

[UsedImplicitly(ImplicitUseKindFlags.Access | ImplicitUseKindFlags.Default)]
class WindowsDirectoryInfoWrapper : IWindowsDirectoryInfoWrapper
{
    public WindowsDirectoryInfoWrapper(AbsoluteDirectory directory)
    {
        DirectoryInfo = new(directory);
    }

    DirectoryInfo DirectoryInfo { get; }

    public IWindowsDirectorySecurityWrapper GetAccessControl()
    {
        return new WindowsDirectorySecurityWrapper(DirectoryInfo.GetAccessControl());
    }

    /// <summary>
    /// The security wrapper does the writing, so any IWindowsDirectorySecurityWrapper
    /// implementation decides how its rules reach the directory.
    /// </summary>
    public void SetAccessControl(IWindowsDirectorySecurityWrapper directorySecurity)
    {
        directorySecurity.SetOnDirectory(DirectoryInfo);
    }
}
