/*
 * Moves the scheduled task over to a newly installed executable. It finds the one executable among
 * the new assets and builds its full path. If that path differs from the running executable, it
 * registers an hourly task for the new path, then deletes the task for the current one.
 */
using NLog;
using SyncClientUpdater.Assets;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal class TaskSchedulePostInstallationUpdater
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    private ITaskScheduler _taskScheduler;

    public TaskSchedulePostInstallationUpdater(ITaskScheduler taskScheduler)
    {
        _taskScheduler = taskScheduler;
    }

    public void UpdateIfRequired(FilePath currentExecutable, AssetCollection newAssets)
    {
        // Single throws unless exactly one asset is marked executable.
        Asset executableFile = newAssets.Single(asset => asset.FileName.IsExecutable);
        FilePath executablePath = (newAssets.BaseDirectory + executableFile.RelativeDirectory).WithFile(executableFile.FileName);
        if (executablePath.Equals(currentExecutable))
        {
            return;
        }
        
        Logger.Debug("Creating scheduled task for {TargetPath} and deleting task for {CurrentExecutable}", executablePath, currentExecutable);
        _taskScheduler.CreateOrUpdate(new ScheduledTaskDefinition(executablePath, ExecutionInterval.Hourly));
        _taskScheduler.Delete(currentExecutable);
    }
}
