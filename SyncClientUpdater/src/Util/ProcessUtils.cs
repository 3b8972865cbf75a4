/*
 * Gets the file path of the current process's main executable as a FilePath.
 */
using System.Diagnostics;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.Util;

internal static class ProcessUtils
{
    public static FilePath GetCurrentProcessExecutablePath()
    {
        // MainModule can be null, and then null is passed to FilePath.From.
        return FilePath.From(Process.GetCurrentProcess().MainModule?.FileName);
    }
}
