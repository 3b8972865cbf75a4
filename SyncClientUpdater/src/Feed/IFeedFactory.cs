/*
 * Creates an IFeed for an installation's directories, and the feedTest callback receives a
 * candidate feed and returns a Result.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.FileSystem;

namespace SyncClientUpdater.Feed;

internal interface IFeedFactory
{
    Task<Result<IFeed>> CreateFeed(IKeyDirectories keyDirectories, Func<IFeed, Task<Result>> feedTest);
}
