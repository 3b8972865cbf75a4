/*
 * Wraps a Windows directory's access control, which it reads out as a security wrapper and writes
 * back.
 */
namespace SyncClientUpdater.DirectoryLock;

internal interface IWindowsDirectoryInfoWrapper
{
    IWindowsDirectorySecurityWrapper GetAccessControl();
    void SetAccessControl(IWindowsDirectorySecurityWrapper directorySecurity);
}
