/*
 * Builds the updater for a channel. Every channel gets an InstallationUpdater sharing the
 * factory's file system and post-install runner. Only a channel whose App is
 * AppIdentifier.Default_Updater gets it wrapped in a TaskScheduleReparationDecorator, which also
 * hands new assets to a TaskSchedulePostInstallationUpdater built on the factory's task scheduler.
 */
using SyncClientUpdater.Feed;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.PostInstallTask;
using SyncClientUpdater.TaskScheduling;

namespace SyncClientUpdater.Install;

internal class InstallationUpdaterFactory : IInstallationUpdaterFactory
{
    private readonly IFileSystem _fileSystem;
    private readonly ITaskScheduler _taskScheduler;
    private readonly IPostInstallTaskRunner _postInstallTaskRunner;

    public InstallationUpdaterFactory(IFileSystem fileSystem, ITaskScheduler taskScheduler, IPostInstallTaskRunner postInstallTaskRunner)
    {
        _fileSystem = fileSystem;
        _taskScheduler = taskScheduler;
        _postInstallTaskRunner = postInstallTaskRunner;
    }

    public IInstallationUpdater Create(Channel channel, IFeed feed, Installation installation,
        IKeyDirectories keyDirectories)
    {
        var installationUpdater =
            new InstallationUpdater(feed, _fileSystem, installation, keyDirectories, _postInstallTaskRunner);
        return channel.App == AppIdentifier.Default_Updater
            ? new TaskScheduleReparationDecorator(new TaskSchedulePostInstallationUpdater(_taskScheduler), installationUpdater)
            : installationUpdater;
    }
}
