/*
 * Maps an exception caught at the top level to a process exit code. Task-scheduler and
 * update-routine failures get their own codes, and anything else becomes Failure.
 */
namespace SyncClientUpdater;

internal static class ExitCodeUtils
{
    public static ExitCode GetExitCode(Exception exception)
    {
        return exception switch
        {
            TaskSchedulerException => ExitCode.FailedToRegisterScheduledTask,
            UpdateRoutineException => ExitCode.UpdateRoutineFailed,
            AggregateException e => e.InnerExceptions.Any(x => x is UpdateRoutineException) ? ExitCode.UpdateRoutineFailed : ExitCode.Failure,
            _ => ExitCode.Failure
        };
    }
}
