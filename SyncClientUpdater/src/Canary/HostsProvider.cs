/*
 * Reads host names from a hosts file that the config points to, one JSON-style entry per line,
 * each deserialized as a HostEntryDto whose Host is kept.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Telemetry;

namespace SyncClientUpdater.Canary;

internal class HostsProvider : IHostsProvider
{
    private readonly HostsFileConfig _hostsFileConfig;

    public HostsProvider(HostsFileConfig hostsFileConfig)
    {
        _hostsFileConfig = hostsFileConfig;
    }

    public async Task<IEnumerable<string>> GetHosts()
    {
        // Returns every distinct host in the hosts file. A missing file or folder gives an empty
        // result.
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Read hosts file");

        try
        {
            // ReadWrite sharing lets the file be read while another process holds it open for
            // writing.
            var fileStreamOptions = new FileStreamOptions
            {
                Mode = FileMode.Open,
                Access = FileAccess.Read,
                Share = FileShare.ReadWrite
            };
            using var reader = new StreamReader(_hostsFileConfig.HostsFilePath, fileStreamOptions);

            // A set, so a host listed on several lines is returned once; the result has no
            // guaranteed order.
            var hosts = new HashSet<string>();
            while (await reader.ReadLineAsync() is { } line)
            {
                // Result.Try absorbs failures from a line that does not deserialize, so bad lines
                // are skipped and reading goes on.
                Result.Try(() =>
                {
                    var host = line.Deserialize<HostEntryDto>().Host;
                    hosts.Add(host);
                });
            }
            return hosts;
        }
        catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
        {
            return Enumerable.Empty<string>();
        }
    }
}
