/*
 * An abstraction over Windows directory security built on System.Security.AccessControl and
 * System.Security.Principal types. It sets inheritance protection, the owner and an access rule
 * for an identity, and one method takes a DirectoryInfo.
 */
using System.Security.AccessControl;
using System.Security.Principal;

namespace SyncClientUpdater.DirectoryLock;

public interface IWindowsDirectorySecurityWrapper
{
    void SetAccessRuleProtection(bool isProtected, bool preserveInheritance);

    void SetOwner(IdentityReference adminIdentifier);

    void SetAccessRule(
        IdentityReference securityIdentifier,
        FileSystemRights fileSystemRights,
        InheritanceFlags inheritanceFlags,
        PropagationFlags propagationFlags,
        AccessControlType accessControlType);

    void SetOnDirectory(DirectoryInfo directoryInfo);
}
