/*
 * Describes an executable to run as a scheduled task, together with how often it runs; the
 * constructor accepts only an hourly interval.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal class ScheduledTaskDefinition
{
    public ScheduledTaskDefinition(FilePath executablePath, ExecutionInterval interval)
    {
        ExecutablePath = executablePath;
        // Any interval other than Hourly is rejected with ArgumentOutOfRangeException, so every
        // instance that exists is hourly.
        if (interval != ExecutionInterval.Hourly)
        {
            throw new ArgumentOutOfRangeException(nameof(interval));
        }

        Interval = interval;
    }

    public FilePath ExecutablePath { get; }

    public ExecutionInterval Interval { get; }
}
