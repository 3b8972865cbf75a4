/*
 * A factory that creates IChannelSuffixProvider instances and takes no arguments.
 */
namespace SyncClientUpdater.Canary;

internal interface IChannelSuffixProviderFactory
{
    IChannelSuffixProvider Create();
}
