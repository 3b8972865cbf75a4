/*
 * Wraps DirectorySecurity so callers can edit an access control object through an interface. Each
 * edit changes only the in-memory object, and SetOnDirectory writes it to a DirectoryInfo.
 */
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SyncClientUpdater.DirectoryLock;

public class WindowsDirectorySecurityWrapper(DirectorySecurity directorySecurity) : IWindowsDirectorySecurityWrapper
{
    private readonly DirectorySecurity _directorySecurity = directorySecurity;

    public void SetAccessRuleProtection(
        bool isProtected,
        bool preserveInheritance) => _directorySecurity.SetAccessRuleProtection(isProtected, preserveInheritance);

    public void SetOwner(IdentityReference securityIdentifier) => _directorySecurity.SetOwner(securityIdentifier);

    public void SetAccessRule(
        IdentityReference securityIdentifier,
        FileSystemRights fileSystemRights,
        InheritanceFlags inheritanceFlags,
        PropagationFlags propagationFlags,
        AccessControlType accessControlType)
    {
        // Builds a FileSystemAccessRule from the parts. DirectorySecurity.SetAccessRule first
        // removes existing rules for the same identity and access type, then adds this one.
        _directorySecurity.SetAccessRule(
            new FileSystemAccessRule(
                securityIdentifier,
                fileSystemRights,
                inheritanceFlags,
                propagationFlags,
                accessControlType)
            );
    }
    public void SetOnDirectory(DirectoryInfo directoryInfo) => directoryInfo.SetAccessControl(_directorySecurity);
}
