/*
 * Holds the path of hosts.jsonl, fixed at construction inside the given base directory.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem;

internal class HostsFileConfig
{
    public HostsFileConfig(AbsoluteDirectory baseDirectory)
    {
        HostsFilePath = baseDirectory.WithFile(FileName.From("hosts.jsonl"));
    }

    public FilePath HostsFilePath { get; }
}
