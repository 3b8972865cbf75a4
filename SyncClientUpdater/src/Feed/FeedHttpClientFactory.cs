/*
 * Creates a feed client per call from a new HttpClient, wrapping it as DevFeedHttpClient in dev
 * mode or ProdFeedHttpClient otherwise.
 */
using SyncClientUpdater.Config;

namespace SyncClientUpdater.Feed;

internal class FeedHttpClientFactory(IHttpClientFactory httpClientFactory) : IFeedHttpClientFactory
{
    private IHttpClientFactory HttpClientFactory { get; } = httpClientFactory;

    public IHttpClientWrapper CreateClient(OverrideConfig config)
    {
        var client = HttpClientFactory.CreateClient();

        if (config.IsDevMode)
        {
            return new DevFeedHttpClient(client);
        }

        return new ProdFeedHttpClient(client);
    }
}
