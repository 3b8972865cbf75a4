/*
 * Reports whether a scheduled task is enabled and due to run within about the next hour.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal class WindowsScheduledTask : IScheduledTask
{
    private readonly TaskScheduleDetails _taskScheduleDetails;

    public WindowsScheduledTask(FilePath executablePath, TaskScheduleDetails taskScheduleDetails)
    {
        ExecutablePath = executablePath;
        _taskScheduleDetails = taskScheduleDetails;
    }

    public FilePath ExecutablePath { get; }

    public bool IsScheduledToRun()
    {
        if (!_taskScheduleDetails.IsEnabled)
        {
            return false;
        }

        // Accepts a next run time from two minutes ago to 62 minutes ahead, with both bounds
        // exclusive. At 10:00, runs at 09:59 and 11:01 qualify, but 09:57 does not.
        return _taskScheduleDetails.NextRunTime > DateTime.Now.AddMinutes(-2) && _taskScheduleDetails.NextRunTime < DateTime.Now.AddMinutes(62);
    }
}
