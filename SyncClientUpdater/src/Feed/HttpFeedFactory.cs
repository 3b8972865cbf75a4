using CSharpFunctionalExtensions;
using SyncClientUpdater.Config;
using SyncClientUpdater.FileSystem;

namespace SyncClientUpdater.Feed;

/// <summary>
/// Each call builds a new HttpFeed over a new client.
/// </summary>
internal class HttpFeedFactory : IHttpFeedFactory
{
    private readonly IFeedHttpClientFactory _feedHttpClientFactory;
    private readonly IOverrideConfigProvider _overrideConfigProvider;
    private readonly IFileSystem _fileSystem;

    public HttpFeedFactory(IFeedHttpClientFactory feedHttpClientFactory, IOverrideConfigProvider overrideConfigProvider, IFileSystem fileSystem)
    {
        _feedHttpClientFactory = feedHttpClientFactory;
        _overrideConfigProvider = overrideConfigProvider;
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// The feed test's result, success or failure, is returned as is.
    /// </summary>
    public async Task<Result<IFeed>> CreateFeed(IKeyDirectories keyDirectories, Func<IFeed, Task<Result>> feedTest)
    {
        // The override config is fetched on every call, so a changed config applies to the next
        // feed.
        var httpClient = _feedHttpClientFactory.CreateClient(_overrideConfigProvider.FetchConfig());
        IFeed feed = new HttpFeed(httpClient, keyDirectories, _fileSystem);

        // Check runs the test only on the success. The feed is returned only if the test succeeds.
        return await Result.Success(feed).Check(feedTest);
    }
}
