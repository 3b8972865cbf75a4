using System.Net.Http;
using CSharpFunctionalExtensions;
using NLog;
using SyncClientUpdater.Assets;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Serialization.Feed;
using SyncClientUpdater.Telemetry;

namespace SyncClientUpdater.Feed;

/// <summary>
/// Reads channel metadata from "channels/" and downloads packages from "packages/", both under the
/// feed's base address, into the workspace.
/// </summary>
internal class HttpFeed : IFeed
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    private const string ChannelsPath = "channels/";

    private const string PackagesPath = "packages/";

    private readonly IHttpClientWrapper _httpClient;

    private readonly IKeyDirectories _keyDirectories;

    private readonly IFileSystem _fileSystem;

    public HttpFeed(IHttpClientWrapper httpClient, IKeyDirectories keyDirectories, IFileSystem fileSystem)
    {
        _httpClient = httpClient;
        _keyDirectories = keyDirectories;
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// A non-success status becomes a failed result naming the URI and status code. Bad JSON, a
    /// null document and metadata rejected by FromDto all become failures too.
    /// </summary>
    public async Task<Result<ChannelMetadata>> GetMetadataForChannel(Channel channel)
    {
        using var activity = ActivitySourceCache.ActivitySource.StartActivity("Get Metadata");
        // For the base client channel this gives "channels/client-releases-v1.win_x64.json",
        // relative to the feed's base address.
        var requestUri = ChannelsPath + channel.ToChannelMetadataFileName();

        Logger.Debug("Attempting to fetch metadata for channel '{Channel}' from {RequestUri}.", channel, requestUri);

        // The response is disposed when the method ends, so the content must be fully read before
        // returning.
        using var response = await _httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri));
        if (!response.IsSuccessStatusCode)
        {
            return Result.Failure<ChannelMetadata>(
                $"Metadata for channel '{channel}' not found at '{requestUri}': status code {(int)response.StatusCode}.");
        }

        await using var contentStream = await response.Content.ReadAsStreamAsync();

        // A null document is thrown so Result.Try turns it into a failure.
        return await Result.Try(async () => await contentStream.DeserializeAsync<ChannelMetadataDto>()
                               ?? throw new ArgumentException($"Failed to deserialize metadata for channel '{channel}'."))
                           .Bind(ChannelMetadata.FromDto);
    }

    /// <summary>
    /// Fetches "packages/" plus the package file name and saves it under the new-package directory.
    /// An existing file of that name is overwritten.
    /// </summary>
    public async Task<Result<Package>> Download(Release release)
    {
        using var activity = ActivitySourceCache.ActivitySource.StartActivity("Download Package");

        Logger.Info("Attempting to download release version '{ReleaseVersion}'.", release.Version);

        var fullPackageMetadata = release.FullPackageMetadata;
        var packageFileName = fullPackageMetadata.FileName;
        var requestUri = PackagesPath + packageFileName;

        using var response = await _httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri));
        if (!response.IsSuccessStatusCode)
        {
            return Result.Failure<Package>(
                $"{fullPackageMetadata.Type} package '{packageFileName}' not downloaded: status code {(int)response.StatusCode}.");
        }

        // Plain concatenation, so NewPackageAbsoluteDirectory must end with a separator.
        var workspaceDestinationPackageFileName = _keyDirectories.NewPackageAbsoluteDirectory() + packageFileName;
        Directory.CreateDirectory(_keyDirectories.NewPackageAbsoluteDirectory());
        // The file stream is closed before Package.From reads the file, so the whole download is
        // flushed and unlocked.
        await using (var fileStream = File.Create(workspaceDestinationPackageFileName))
        {
            await response.Content.CopyToAsync(fileStream);
        }

        return Package.From(workspaceDestinationPackageFileName, release, _fileSystem);
    }
}
