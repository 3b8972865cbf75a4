/*
 * Asynchronously returns a sequence of host entries as plain strings.
 */
namespace SyncClientUpdater.Canary;

internal interface IHostsProvider
{
    Task<IEnumerable<string>> GetHosts();
}
