/*
 * A Windows Task Scheduler wrapper over Microsoft.Win32.TaskScheduler, keyed by a task path
 * string, where lookups return an empty Maybe when no task exists.
 */
using CSharpFunctionalExtensions;
using Microsoft.Win32.TaskScheduler;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal interface IWindowsTaskService
{
    Maybe<TaskScheduleDetails> GetTask(string taskPath);
    /// <summary>
    /// Creates or updates the task at taskPath, which starts at startBoundary, repeats according to
    /// the RepetitionPattern and runs the given executable.
    /// </summary>
    TaskScheduleDetails CreateOrUpdateTask(string taskPath, DateTime startBoundary,
        RepetitionPattern repetitionPattern, FilePath executablePath);

    void Delete(string taskPath);
}
