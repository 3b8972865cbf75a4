/*
 * Wraps a scheduled-task failure in a fixed message, which ExitCodeUtils maps to its own exit
 * code.
 */
namespace SyncClientUpdater;

public class TaskSchedulerException : Exception
{
    public TaskSchedulerException(Exception innerException) : base("Failed to create or update scheduled task.", innerException)
    {
    }
}
