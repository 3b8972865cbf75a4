/*
 * Checks whether an executable's hourly scheduled task exists and will run, and creates or
 * rewrites it when it does not. RepairIfRequired asks the injected scheduler for the task and
 * decides whether an update is needed. It then either logs and calls CreateOrUpdate, or only logs.
 * Any failure along the way, from the lookup or from registration, surfaces as a
 * TaskSchedulerException.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal class TaskScheduleRepairer : ITaskScheduleRepairer
{
    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

    public TaskScheduleRepairer(ITaskScheduler taskScheduler)
    {
        TaskScheduler = taskScheduler;
    }

    private ITaskScheduler TaskScheduler { get; }

    public void RepairIfRequired(FilePath filePath)
    {
        try
        {
            // A task that exists but is not scheduled to run maps to true. A missing task has no
            // value, so Or(true) also forces creation.
            TaskScheduler.GetTask(filePath)
                .Map(
                    task => !task.IsScheduledToRun())
                .Or(
                    true)
                .Execute(
                    shouldUpdate =>
                    {
                        if (shouldUpdate)
                        {
                            Logger.Info(
                                "Creating or updating Task Scheduler task for {Executable}.",
                                filePath.FileName);
                            TaskScheduler.CreateOrUpdate(
                                new ScheduledTaskDefinition(
                                    filePath,
                                    ExecutionInterval.Hourly));
                        }
                        else
                        {
                            Logger.Debug(
                                "No update to Task Scheduler task needed for {Executable}.",
                                filePath.FileName);
                        }
                    });
        }
        catch (Exception e)
        {
            throw new TaskSchedulerException(e);
        }
    }
}
