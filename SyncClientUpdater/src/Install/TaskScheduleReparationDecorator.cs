using CSharpFunctionalExtensions;
using SyncClientUpdater.Assets;
using SyncClientUpdater.Feed;
using SyncClientUpdater.TaskScheduling;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Install;

internal class TaskScheduleReparationDecorator : IInstallationUpdater
{
    private readonly TaskSchedulePostInstallationUpdater _taskSchedulerPostInstallationUpdater;
    private readonly InstallationUpdater _installationUpdater;

    public TaskScheduleReparationDecorator(TaskSchedulePostInstallationUpdater taskSchedulerPostInstallationUpdater,
        InstallationUpdater installationUpdater)
    {
        _taskSchedulerPostInstallationUpdater = taskSchedulerPostInstallationUpdater;
        _installationUpdater = installationUpdater;
    }

    public Task<Result<Maybe<AssetCollection>>> Update(ChannelMetadata channelMetadata)
    {
        // Read before the update moves any files, so it is the path the running process was
        // launched from.
        var currentExecutablePath = ProcessUtils.GetCurrentProcessExecutablePath();
        // Runs only when the update succeeded and actually installed new assets.
        return _installationUpdater.Update(channelMetadata).Tap(maybeNewAssets =>
            maybeNewAssets.Execute(newAssets =>
                _taskSchedulerPostInstallationUpdater.UpdateIfRequired(currentExecutablePath, newAssets)));
    }
}
