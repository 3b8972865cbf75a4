/*
 * Immutable snapshot of a scheduled task: whether it is enabled and its next run time.
 */
namespace SyncClientUpdater.TaskScheduling;

internal class TaskScheduleDetails
{
    public TaskScheduleDetails(
        bool isEnabled,
        DateTime nextRunTime)
    {
        IsEnabled = isEnabled;
        NextRunTime = nextRunTime;
    }

    public bool IsEnabled { get; }
    public DateTime NextRunTime { get; }
}
