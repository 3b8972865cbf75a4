/*
 * Builds the update feed, preferring a file-system location named by an override config value and
 * otherwise using the HTTP feed factory. The override value becomes an absolute directory, then a
 * FileSystemFeed, which must pass the caller's feedTest; a missing key, an invalid directory or a
 * failed test is logged as a warning and handed to the HTTP factory with the same arguments.
 */
using CSharpFunctionalExtensions;
using NLog;
using SyncClientUpdater.Config;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Extensions;

namespace SyncClientUpdater.Feed;

internal class FileFirstFeedFactory : IFeedFactory
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    private readonly IOverrideConfigProvider _overrideConfigProvider;
    private readonly IHttpFeedFactory _httpFeedFactory;

    public FileFirstFeedFactory(IFileSystem fileSystem
        , IOverrideConfigProvider overrideConfigProvider
        , IHttpFeedFactory httpFeedFactory)
    {
        _overrideConfigProvider = overrideConfigProvider;
        _httpFeedFactory = httpFeedFactory;
        // Used both to resolve the override directory and by the file-system feed itself.
        FileSystem = fileSystem;
    }

    private IFileSystem FileSystem { get; }

    public async Task<Result<IFeed>> CreateFeed(IKeyDirectories keyDirectories, Func<IFeed, Task<Result>> feedTest)
    {
        // Check keeps the feed as the result when feedTest succeeds and turns a failed test into a
        // failure, so compensation also covers feeds that exist but don't work.
        return await _overrideConfigProvider.GetAppropriateValue(keyDirectories.OverrideKey)
            .ToResult($"Override configuration key {keyDirectories.OverrideKey.Value} not found.")
            .Tap(_ => Logger.Debug("Override setting found, switching the feed source to the file system."))
            .Bind(value => AbsoluteDirectory.Create(FileSystem, value, "overridden filesystem feed location"))
            .Tap(fsFeedDirectory => Logger.Debug($"Using filesystem feed located at {fsFeedDirectory}."))
            .Map(fsFeedDirectory => (IFeed)new FileSystemFeed(fsFeedDirectory, keyDirectories, FileSystem))
            .Check(feedTest)
            .TapError(error => Logger.Warn($"Attempted test of the available file system feed failed, defaulting to fallback. {error}"))
            .OnFailureCompensate(() => _httpFeedFactory.CreateFeed(keyDirectories, feedTest));
    }
}
