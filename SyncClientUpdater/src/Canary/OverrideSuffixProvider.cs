/*
 * Gives the suffix set in the override config without any I/O, or Suffix.None when the config has
 * no override.
 */
using System.Threading.Tasks;
using SyncClientUpdater.Config;
using SyncClientUpdater.Feed;

namespace SyncClientUpdater.Canary
{
    internal class OverrideSuffixProvider : IChannelSuffixProvider
    {
        private readonly OverrideConfig _config;

        public OverrideSuffixProvider(OverrideConfig overrideConfig)
        {
            _config = overrideConfig;
        }

        public Task<Suffix> GetSuffix()
        {
            return Task.FromResult(_config.ChannelSuffixOverride.GetValueOrDefault(Suffix.None));
        }
    }
}
