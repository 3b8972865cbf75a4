namespace SyncClientUpdater.Feed;

/// <summary>
/// Creates the feed served over HTTP, the fallback when no file-system feed answers.
/// </summary>
internal interface IHttpFeedFactory : IFeedFactory
{
}
