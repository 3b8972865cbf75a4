/*
 * Maps an executable path to a Windows Task Scheduler task and reads, creates or deletes it
 * through IWindowsTaskService. Each public method derives the same task path: the Sync folder, the
 * prefix and a SHA-256 hash of the lowercased executable path. The three operations therefore
 * address one task per executable. CreateOrUpdate builds a daily trigger that repeats hourly and
 * wraps the returned details in a WindowsScheduledTask. Creation and deletion each run inside a
 * telemetry activity.
 */
using CSharpFunctionalExtensions;
using Microsoft.Win32.TaskScheduler;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.TaskScheduling;

internal class WindowsTaskScheduler : ITaskScheduler
{
    private const string ParentFolderName = "Sync";
    private const string TaskNamePrefix = "SyncClientUpdater";
    private readonly IWindowsTaskService _windowsTaskService;

    public WindowsTaskScheduler(
        IWindowsTaskService windowsTaskService)
    {
        _windowsTaskService = windowsTaskService ?? throw new ArgumentNullException(nameof(windowsTaskService));
    }

    public Maybe<IScheduledTask> GetTask(FilePath executablePath)
    {
        var taskName = GetTaskPath(GetTaskNameForExecutable(executablePath));
        return _windowsTaskService
            .GetTask(taskName)
            .Map(
                taskScheduleDetails =>
                    (IScheduledTask)
                    new WindowsScheduledTask(executablePath, taskScheduleDetails));
    }

    public IScheduledTask CreateOrUpdate(
        ScheduledTaskDefinition taskDefinition)
    {
        using var activity = ActivitySourceCache.ActivitySource.StartActivity("Update Task Scheduler");
        var taskName = GetTaskPath(GetTaskNameForExecutable(taskDefinition.ExecutablePath));
        // Repeating every hour for one day, on a trigger that fires daily, keeps the task running
        // hourly without a gap between days.
        var repetitionPattern = new RepetitionPattern(
            TimeSpan.FromHours(1), // interval between repetitions
            TimeSpan.FromDays(1), // duration
            false);

        // Date drops the time of day, so the hour used below is 0 and the start boundary falls
        // today at 00:minute:second UTC.
        var utcNowStripped = DateTime.UtcNow.Date;

        var minute = SeedMinute.Generate().Value;
        var second = SeedSecond.Generate().Value;
        var startBoundary = new DateTime(
            utcNowStripped.Year,
            utcNowStripped.Month,
            utcNowStripped.Day,
            utcNowStripped.Hour,
            minute,
            second,
            DateTimeKind.Utc);
        var taskScheduleDetails = _windowsTaskService.CreateOrUpdateTask(
            taskName,
            startBoundary,
            repetitionPattern,
            taskDefinition.ExecutablePath);
        return new WindowsScheduledTask(taskDefinition.ExecutablePath, taskScheduleDetails);
    }

    public void Delete(
        FilePath executablePath)
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity(
            "Delete Task");
        var taskName = GetTaskPath(GetTaskNameForExecutable(executablePath));
        _windowsTaskService.Delete(taskName);
    }


    /// <summary>
    /// Lowercasing before hashing makes paths that differ only in case share one task; the result
    /// has the form SyncClientUpdater-&lt;hex digest&gt;.
    /// </summary>
    private static string GetTaskNameForExecutable(FilePath executablePath)
    {
        return $"{TaskNamePrefix}-{HashUtils.GetSHA256HexString(executablePath.ToString().ToLowerInvariant())}";
    }

    private static string GetTaskPath(string taskName)
    {
        return ParentFolderName + "\\" + taskName;
    }
}
