/*
 * A task scheduler keyed by executable path. GetTask looks up a task and returns an empty Maybe
 * when none exists. CreateOrUpdate works from a definition, and Delete removes the task.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal interface ITaskScheduler
{
    Maybe<IScheduledTask> GetTask(FilePath executablePath);
    IScheduledTask CreateOrUpdate(ScheduledTaskDefinition taskDefinition);
    void Delete(FilePath executablePath);
}
