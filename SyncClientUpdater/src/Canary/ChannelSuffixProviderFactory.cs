/*
 * Decides where the update channel suffix comes from. When the override config sets a suffix, that
 * fixed value is used. Otherwise a canary provider is built from the hosts list and an HTTP client
 * created with the same override config.
 */
using SyncClientUpdater.Config;
using SyncClientUpdater.Feed;

namespace SyncClientUpdater.Canary
{
    internal class ChannelSuffixProviderFactory : IChannelSuffixProviderFactory
    {
        private readonly IHostsProvider _hostsProvider;
        private readonly IFeedHttpClientFactory _httpClientFactory;
        private readonly IOverrideConfigProvider _overrideConfigProvider;

        public ChannelSuffixProviderFactory(IHostsProvider hostsProvider, IFeedHttpClientFactory httpClientFactory, IOverrideConfigProvider overrideConfigProvider)
        {
            _hostsProvider = hostsProvider;
            _httpClientFactory = httpClientFactory;
            _overrideConfigProvider = overrideConfigProvider;
        }

        public IChannelSuffixProvider Create()
        {
            // Fetched on every Create call, so a changed override can make later calls return a
            // different provider.
            var overrideConfig = _overrideConfigProvider.FetchConfig();
            if (overrideConfig.ChannelSuffixOverride.HasValue)
            {
                return new OverrideSuffixProvider(overrideConfig);
            }

            var httpClient = _httpClientFactory.CreateClient(overrideConfig);
            return new CanarySuffixProvider(_hostsProvider, httpClient);
        }
    }
}
