/*
 * Binds the given HttpClient to the development update feed by fixing its base address.
 */
using System.Net.Http;

namespace SyncClientUpdater.Feed;

internal class DevFeedHttpClient : HttpClientWrapper
{
    // !IMPORTANT DEV only.
    private const string DevFeed = "https://updates-dev.example/";
    public DevFeedHttpClient(HttpClient httpClient) : base(httpClient, new Uri(DevFeed))
    {
    }
}
