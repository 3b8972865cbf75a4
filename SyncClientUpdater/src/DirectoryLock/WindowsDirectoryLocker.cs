/*
 * Rewrites a directory's access control so that the built-in Administrators group owns it, SYSTEM
 * and Administrators have full control, and Users can read and execute. The security object is
 * fetched through the wrapper factory's object, edited in memory, and written back in one
 * SetAccessControl call at the end.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using NLog;

namespace SyncClientUpdater.DirectoryLock;

internal class WindowsDirectoryLocker(IWindowsDirectoryInfoWrapperFactory windowsDirectoryInfoWrapperFactory) : IDirectoryLocker
{
    private readonly IWindowsDirectoryInfoWrapperFactory _windowsDirectoryInfoWrapperFactory = windowsDirectoryInfoWrapperFactory;

    public void LockDirectoryForAdminOnlyWrites(FilePathing.AbsoluteDirectory directory)
    {
        var windowsDirectoryInfoWrapper = _windowsDirectoryInfoWrapperFactory.Create(directory);

        Logger.Debug("Locking directory {Directory} to disallow modification except for Admin users", directory);

        var directorySecurity = windowsDirectoryInfoWrapper.GetAccessControl();

        var systemSecurityIdentifier = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
        var administratorSecurityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

        var usersSecurityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

        // The first argument protects the rules from inheritance. Passing false for the second
        // drops the inherited rules instead of copying them as explicit ones, so the parent
        // folder's grants stop applying.
        directorySecurity.SetAccessRuleProtection(true, false);
        directorySecurity.SetOwner(administratorSecurityIdentifier);
        SetAccessRule(directorySecurity, systemSecurityIdentifier, FileSystemRights.FullControl);
        SetAccessRule(directorySecurity, administratorSecurityIdentifier, FileSystemRights.FullControl);
        // SetAccessRule replaces any explicit Allow rule for the same identity, so Users keep read
        // and execute and lose any broader Allow rule they had.
        SetAccessRule(directorySecurity, usersSecurityIdentifier, FileSystemRights.ReadAndExecute);

        // The steps above only edit the in-memory copy, and nothing reaches the directory until
        // this call.
        windowsDirectoryInfoWrapper.SetAccessControl(directorySecurity);
    }

    private static void SetAccessRule(
        IWindowsDirectorySecurityWrapper directorySecurity,
        IdentityReference securityIdentifier,
        FileSystemRights fileSystemRights)
    {
        // Container and object inherit with no propagation flags make each rule apply to this
        // directory, its subdirectories and its files, all the way down.
        directorySecurity.SetAccessRule(
            securityIdentifier,
            fileSystemRights,
            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
            PropagationFlags.None,
            AccessControlType.Allow);
    }

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
}
