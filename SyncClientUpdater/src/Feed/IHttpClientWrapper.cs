/*
 * An async wrapper that sends one HttpRequestMessage and returns its response.
 */
namespace SyncClientUpdater.Feed;

internal interface IHttpClientWrapper
{
    Task<HttpResponseMessage> SendAsync(HttpRequestMessage requestMessage);
}
