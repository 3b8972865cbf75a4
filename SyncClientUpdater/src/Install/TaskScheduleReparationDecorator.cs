/*
 * Wraps InstallationUpdater so that, after an update that produced new assets, the scheduled task
 * is passed the new assets through UpdateIfRequired. The executable path is read before the update
 * runs, so it is the running process's path from before any files move. A failed update, or one
 * returning None, skips the task step.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.Assets;
using SyncClientUpdater.Feed;
using SyncClientUpdater.TaskScheduling;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Install;

internal class TaskScheduleReparationDecorator : IInstallationUpdater
{
    private readonly TaskSchedulePostInstallationUpdater _taskSchedulePostInstallationUpdater;
    private readonly InstallationUpdater _installationUpdater;

    public TaskScheduleReparationDecorator(TaskSchedulePostInstallationUpdater taskSchedulePostInstallationUpdater,
        InstallationUpdater installationUpdater)
    {
        _taskSchedulePostInstallationUpdater = taskSchedulePostInstallationUpdater;
        _installationUpdater = installationUpdater;
    }

    public Task<Result<Maybe<AssetCollection>>> Update(ChannelMetadata channelMetadata)
    {
        var currentExecutablePath = ProcessUtils.GetCurrentProcessExecutablePath();
        return _installationUpdater.Update(channelMetadata).Tap(maybeNewAssets =>
            maybeNewAssets.Execute(newAssets =>
                _taskSchedulePostInstallationUpdater.UpdateIfRequired(currentExecutablePath, newAssets)));
    }
}
