/*
 * Binds the given HttpClient to the production update feed by fixing its base address.
 */
namespace SyncClientUpdater.Feed;

using System.Net.Http;

internal class ProdFeedHttpClient : HttpClientWrapper
{
    private const string ProdFeed = "https://updates.example/";
    
    public ProdFeedHttpClient(HttpClient httpClient) 
        : base(httpClient, new Uri(ProdFeed))
    {
    }
}
