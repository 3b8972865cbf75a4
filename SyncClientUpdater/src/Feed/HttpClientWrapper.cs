/*
 * Base for feed clients that sets an HttpClient's base address and passes requests through to it.
 */
using System.Net.Http;

using NLog;

namespace SyncClientUpdater.Feed;

internal abstract class HttpClientWrapper : IHttpClientWrapper
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    private HttpClient HttpClient { get; }


    protected HttpClientWrapper(
        HttpClient httpClient,
        Uri baseAddress)
    {
        httpClient.BaseAddress = baseAddress;

        // Relative request URIs resolve against this base. Without a trailing slash, its last path
        // segment would be replaced instead of extended.
        if (httpClient.BaseAddress?.OriginalString.EndsWith('/') == false)
        {
            throw new ArgumentException("Http client's base address must end with a trailing slash.");
        }

        HttpClient = httpClient;

        Logger.Debug("Base address for feed is set to {BaseAddress}", HttpClient.BaseAddress);
    }

    public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage requestMessage)
    {
        // Sends the HTTP request and returns the response.
        return await HttpClient.SendAsync(requestMessage);
    }
}
