using System.Reflection;

namespace SyncClientUpdater.Util;

internal static class VersionUtils
{
    public static string? GetAssemblyVersion()
    {
        // Returns null when there is no managed entry assembly.
        var assembly = Assembly.GetEntryAssembly();

        if (assembly is null)
        {
            return null;
        }

        // This reads the file version attribute, not the assembly version, and gives null when
        // that attribute is absent.
        var fileVersionAttribute = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
        return fileVersionAttribute?.Version;
    }
}
