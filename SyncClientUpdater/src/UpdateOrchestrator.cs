/*
 * Runs the update routine for each installation candidate in turn, collecting failures instead of
 * stopping at the first one. For each candidate it prepares the key directories and cleans the
 * installation root, and it locks the updater's own root for admin-only writes. It then reads the
 * version config and builds a channel from the app identifier and a suffix fetched once per run.
 * Feed creation, metadata lookup, current-installation detection and the installer update are
 * chained as Result steps. Errors from each candidate are wrapped with its root and identifier,
 * then rethrown after every candidate has been tried.
 */
using CSharpFunctionalExtensions;
using NLog;
using SyncClientUpdater.Canary;
using SyncClientUpdater.Config;
using SyncClientUpdater.DirectoryLock;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Install;
using SyncClientUpdater.Telemetry;
using Path = System.IO.Path;

namespace SyncClientUpdater;

internal class UpdateOrchestrator
{
  private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

  private readonly IFileSystem _fileSystem;

  private readonly IKeyDirectoriesFactory _keyDirectoriesFactory;

  private readonly IVersionConfigProvider _versionConfigProvider;

  private readonly IDirectoryCleanupProcessor _directoryCleanupProcessor;

  private readonly IFeedFactory _feedFactory;

  private readonly IInstallationUpdaterFactory _updaterFactory;

  private readonly IChannelBuilder _channelBuilder;

  private readonly IChannelSuffixProviderFactory _suffixProviderFactory;

  private readonly IDirectoryLocker _directoryAdminLocker;

  public UpdateOrchestrator(
    IFileSystem fileSystem,
    IKeyDirectoriesFactory keyDirectoriesFactory,
    IVersionConfigProvider versionConfigProvider,
    IDirectoryCleanupProcessor directoryCleanupProcessor,
    IFeedFactory feedFactory,
    IInstallationUpdaterFactory updaterFactory,
    IChannelBuilder channelBuilder,
    IChannelSuffixProviderFactory suffixProviderFactory,
    IDirectoryLocker directoryAdminLocker)
  {
    _fileSystem = fileSystem;
    _keyDirectoriesFactory = keyDirectoriesFactory;
    _versionConfigProvider = versionConfigProvider;
    _directoryCleanupProcessor = directoryCleanupProcessor;
    _feedFactory = feedFactory;
    _updaterFactory = updaterFactory;
    _channelBuilder = channelBuilder;
    _suffixProviderFactory = suffixProviderFactory;
    _directoryAdminLocker = directoryAdminLocker;
  }

  public async Task Run(IEnumerable<UpdateCandidate> updateCandidates)
  {
    // Count() enumerates the sequence once here and the foreach below enumerates it again, so a
    // lazily built sequence is evaluated twice.
    Logger.Debug("Commencing update routine for {InstallationCount} installations.", updateCandidates.Count());

    // The suffix is resolved once before the loop, so every candidate uses the same one; if this
    // throws, Run exits before any candidate is processed.
    var channelSuffix = await _suffixProviderFactory.Create().GetSuffix();

    var exceptions = new List<Exception>();
    foreach (var updateCandidate in updateCandidates)
    {
      Logger.Info("Commencing update routine for {AppIdentifier} installation at '{InstallationRoot}'.", updateCandidate.AppIdentifier, updateCandidate.InstallationRoot);

      // StartActivity returns null when nothing listens to the source, hence the null-conditional
      // SetTag calls; the using var disposes the activity at the end of each iteration.
      using var updateActivity = ActivitySourceCache.ActivitySource.StartActivity(
          "Update",
          new KeyValuePair<string, object?>("application", updateCandidate.AppIdentifier),
          new KeyValuePair<string, object?>("channelSuffix", channelSuffix),
          new KeyValuePair<string, object?>("installationRoot", updateCandidate.InstallationRoot));

      try
      {
        var keyDirectories = _keyDirectoriesFactory.CreateAndPrepare(updateCandidate.InstallationRoot);

        _directoryCleanupProcessor.Cleanup(keyDirectories.InstallationRoot);

        if (updateCandidate.AppIdentifier == AppIdentifier.Default_Updater)
        {
          // Only the updater's own installation root gets this lock; other applications' roots are
          // left as they are.
          _directoryAdminLocker.LockDirectoryForAdminOnlyWrites(keyDirectories.InstallationRoot);
        }

        var versionConfig = _versionConfigProvider.FetchConfig(keyDirectories);

        var channel = GetChannel(updateCandidate.AppIdentifier, channelSuffix);

        updateActivity?.SetTag(
            "channel",
            channel.ToString());

        // The feed result is used twice below: once to query channel metadata and once, through
        // Value, to build the updater.
        var feedResult = await _feedFactory
          .CreateFeed(
            keyDirectories,
            async feed => await feed.GetMetadataForChannel(channel));

        var channelMetadataResult = await feedResult
          .Bind(async feed => await feed.GetMetadataForChannel(channel))
          .Tap(metadata =>
          {
            updateActivity?.SetTag(
                "toVersion",
                metadata.GetLatestRelease().Version.ToString());
          });

        // Map, Tap and Bind skip their delegates once an earlier step has failed, so Update runs
        // only if the feed, metadata and installation steps all succeeded. That is also why
        // reading feedResult.Value and channelMetadataResult.Value inside these delegates cannot
        // hit a failed result.
        var updateResult = await channelMetadataResult
          .Map(metadata => Installation.GetCurrent(versionConfig, keyDirectories, metadata, _fileSystem))
          .Tap(installation =>
          {
            updateActivity?.SetTag(
                  "fromVersion",
                  installation.Version.ToString());
          })
          .Map(installation => _updaterFactory
            .Create(channel, feedResult.Value, installation, keyDirectories))
          .Bind(async installationUpdater => await installationUpdater.Update(channelMetadataResult.Value));

        if (updateResult.IsFailure)
        {
          // A failed Result is turned into an exception with the root and identifier; continue
          // skips the success log for this candidate.
          exceptions.Add(new UpdateRoutineException(updateCandidate.InstallationRoot, updateCandidate.AppIdentifier, updateResult.Error));

          continue;
        }

        LogUpdateResult(updateCandidate, updateResult, keyDirectories);
      }
      catch (Exception ex)
      {
        // Exceptions are caught per candidate, so a fault in one installation does not stop the
        // remaining ones from being updated.
        exceptions.Add(new UpdateRoutineException(updateCandidate.InstallationRoot, updateCandidate.AppIdentifier, ex));
      }
    }

    if (exceptions.Any())
    {
      ThrowExceptions(exceptions);
    }
  }

  private Channel GetChannel(AppIdentifier appIdentifier, Suffix suffix)
  {
    var channel = _channelBuilder.Build(appIdentifier, suffix);

    Logger.Debug("'{AppIdentifier}' channel is '{Channel}'.", appIdentifier, channel);

    return channel;
  }

  private static void LogUpdateResult(UpdateCandidate updateCandidate, Result updateResult, IKeyDirectories keyDirectories)
  {
    Logger.Info("Update for {AppIdentifier} installation at '{InstallationRoot}' successfully completed.", updateCandidate.AppIdentifier, keyDirectories.InstallationRoot);
  }

  /// <summary>
  /// A single error is rethrown as itself, and two or more are wrapped in an AggregateException; an
  /// empty collection throws nothing.
  /// </summary>
  private static void ThrowExceptions(ICollection<Exception> exceptions)
  {
    if (exceptions.Count > 1)
    {
      throw new AggregateException(exceptions);
    }
    else if (exceptions.Count == 1)
    {
      throw exceptions.Single();
    }
  }
}
