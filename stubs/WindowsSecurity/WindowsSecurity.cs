// Stand-in for the Windows folder-ACL types that the DirectoryLock classes use, for builds off
// Windows, where SecurityIdentifier and DirectoryInfo.GetAccessControl are not supported.
// SetAccessControl applies the rules to the folder as Unix permissions: rights of LocalSystem or
// Administrators set the owner's bits, rights of Users the group's and others' bits, and an
// Administrators owner makes root the folder's owner where the process may.
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace System.Security.Principal
{
    public enum WellKnownSidType
    {
        LocalSystemSid = 22,
        BuiltinAdministratorsSid = 26,
        BuiltinUsersSid = 27,
    }

    public abstract class IdentityReference
    {
        public abstract string Value { get; }

        public override string ToString() => Value;
    }

    public sealed class SecurityIdentifier : IdentityReference
    {
        public SecurityIdentifier(WellKnownSidType sidType, SecurityIdentifier? domainSid)
        {
            SidType = sidType;
            Value = sidType switch
            {
                WellKnownSidType.LocalSystemSid => "S-1-5-18",
                WellKnownSidType.BuiltinAdministratorsSid => "S-1-5-32-544",
                WellKnownSidType.BuiltinUsersSid => "S-1-5-32-545",
                _ => throw new ArgumentOutOfRangeException(nameof(sidType))
            };
        }

        public WellKnownSidType SidType { get; }

        public override string Value { get; }
    }
}

namespace System.Security.AccessControl
{
    [Flags]
    public enum FileSystemRights
    {
        ReadAndExecute = 0x200A9,
        FullControl = 0x1F01FF,
    }

    [Flags]
    public enum InheritanceFlags
    {
        None = 0,
        ContainerInherit = 1,
        ObjectInherit = 2,
    }

    [Flags]
    public enum PropagationFlags
    {
        None = 0,
    }

    public enum AccessControlType
    {
        Allow = 0,
    }

    public sealed class FileSystemAccessRule(IdentityReference identity, FileSystemRights fileSystemRights,
        InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
    {
        public IdentityReference IdentityReference { get; } = identity;
        public FileSystemRights FileSystemRights { get; } = fileSystemRights;
        public InheritanceFlags InheritanceFlags { get; } = inheritanceFlags;
        public PropagationFlags PropagationFlags { get; } = propagationFlags;
        public AccessControlType AccessControlType { get; } = type;
    }

    public sealed class DirectorySecurity
    {
        internal List<FileSystemAccessRule> Rules { get; } = [];
        internal IdentityReference? Owner { get; private set; }
        internal bool AreAccessRulesProtected { get; private set; }

        /// <summary>
        /// preserveInheritance is ignored here. On Windows it decides whether inherited rules are
        /// kept as explicit ones when protection is turned on.
        /// </summary>
        public void SetAccessRuleProtection(bool isProtected, bool preserveInheritance) => AreAccessRulesProtected = isProtected;

        public void SetOwner(IdentityReference identity) => Owner = identity;

        /// <summary>
        /// Replaces the rules of the same identity and type.
        /// </summary>
        public void SetAccessRule(FileSystemAccessRule rule)
        {
            Rules.RemoveAll(existing => existing.IdentityReference.Value == rule.IdentityReference.Value
                                        && existing.AccessControlType == rule.AccessControlType);
            Rules.Add(rule);
        }
    }
}

namespace System.IO
{
    public static class FileSystemAclExtensions
    {
        /// <summary>
        /// Returns no rules and no owner, unlike .NET on Windows, which reads the folder's current
        /// ACL.
        /// </summary>
        public static DirectorySecurity GetAccessControl(this DirectoryInfo directoryInfo) => new();

        public static void SetAccessControl(this DirectoryInfo directoryInfo, DirectorySecurity directorySecurity)
        {
            int Bits(params WellKnownSidType[] sidTypes) => directorySecurity.Rules
                .Where(rule => rule.AccessControlType == AccessControlType.Allow
                               && rule.IdentityReference is SecurityIdentifier sid && sidTypes.Contains(sid.SidType))
                .Aggregate(0, (bits, rule) => bits | (rule.FileSystemRights.HasFlag(FileSystemRights.FullControl) ? 0b111
                    : rule.FileSystemRights.HasFlag(FileSystemRights.ReadAndExecute) ? 0b101 : 0));

            var owner = Bits(WellKnownSidType.LocalSystemSid, WellKnownSidType.BuiltinAdministratorsSid);
            var users = Bits(WellKnownSidType.BuiltinUsersSid);
            File.SetUnixFileMode(directoryInfo.FullName, (UnixFileMode)((owner << 6) | (users << 3) | users));

            if (directorySecurity.Owner is SecurityIdentifier { SidType: WellKnownSidType.BuiltinAdministratorsSid })
                _ = chown(directoryInfo.FullName, 0, uint.MaxValue); // refused unless the process may
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int chown(string path, uint owner, uint group);
    }
}
