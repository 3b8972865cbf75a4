/*
 * Intervals for scheduling tasks, where Hourly, with value 1, is the only member.
 */
namespace SyncClientUpdater.TaskScheduling;

internal enum ExecutionInterval
{
    Hourly = 1
}
