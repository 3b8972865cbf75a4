/*
 * Asks a remote endpoint which channel suffix this client should use, based on the hosts from the
 * hosts provider. GetSuffix serializes those hosts, posts them with a hash of the body in a
 * header, and maps the reply to a Suffix. An empty host list or a 4xx reply gives Suffix.None, and
 * a 5xx reply throws. Each call opens a tracing activity that is disposed when the method returns.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.Net.Http.Headers;
using NLog;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.Util;
using Suffix = SyncClientUpdater.Feed.Suffix;

namespace SyncClientUpdater.Canary;

internal class CanarySuffixProvider : IChannelSuffixProvider
{
    private static readonly global::NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

    private IHostsProvider _hostsProvider;
    private Feed.IHttpClientWrapper _httpClient;

    private const string RequestUri = "channel-suffix-query";
    private const string AwsContentHeaderName = "x-amz-content-sha256";

    public CanarySuffixProvider(IHostsProvider hostsProvider, Feed.IHttpClientWrapper httpClient)
    {
        _hostsProvider = hostsProvider;
        _httpClient = httpClient;
    }

    public async Task<Suffix> GetSuffix()
    {
        using var configActivity =
            ActivitySourceCache.ActivitySource.StartActivity("Start canary process");

        // The hosts are enumerated once so that Count and Serialize see the same list. With no
        // hosts, no request is sent and the empty suffix is used.
        var hosts = (await _hostsProvider.GetHosts()).ToList();
        if (hosts.Count == 0)
        {
            return Suffix.None;
        }

        using var fetchCanarySuffixActivity =
            ActivitySourceCache.ActivitySource.StartActivity("Fetch canary suffix");

        var payload = hosts.Serialize()
                      ?? throw new System.InvalidOperationException(
                          $"Failed to serialize hosts payload.");

        using var requestMessage = new HttpRequestMessage(HttpMethod.Post, RequestUri);
        {
            requestMessage.Headers.Add(HeaderNames.Accept, "application/json");
            requestMessage.Headers.Add(
                HeaderNames.UserAgent,
                $"SyncClientUpdater/{VersionUtils.GetAssemblyVersion()}");
            // The header carries the lowercase hex SHA-256 of the same payload string that the
            // next step sends as the body, so both must be built from this one variable.
            requestMessage.Headers.Add(
                AwsContentHeaderName,
                payload.GetSHA256HexString().ToLowerInvariant());

            requestMessage.Content = new StringContent(payload);

            using var responseMessage = await _httpClient.SendAsync(requestMessage);
            // The status is cast to int so ranges can be matched. Codes below 400 fall through to
            // reading the body: 503 throws, 404 logs and returns None, and 200 continues.
            switch ((int)responseMessage.StatusCode)
            {
                case >= 500:
                    throw new HttpRequestException(
                        $"Received unexpected status code \"{responseMessage.StatusCode}\" from canary endpoint");
                case >= 400 and < 500:
                    Logger.Warn("Received unexpected status code \"{StatusCode}\" from canary endpoint. Falling back to empty suffix",
                        responseMessage.StatusCode);
                    return Suffix.None;
            }

            var contentStream = await responseMessage.Content.ReadAsStreamAsync();
            await using (contentStream)
            {
                var canaryResponse =
                    await contentStream.DeserializeAsync<CanaryResponse>()
                    ?? throw new System.ArgumentException("Failed to deserialize canary response.");
                // Suffix.From trims the value, so " beta " becomes "beta", and a null suffix in
                // the response becomes an empty suffix equal to None.
                return Suffix.From(canaryResponse.Suffix);
            }
        }
    }
}
