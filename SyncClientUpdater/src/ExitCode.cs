/*
 * Process exit codes: 0 means success, and each distinct nonzero value names a kind of failure.
 */
namespace SyncClientUpdater;

internal enum ExitCode
{
    Ok = 0,
    Failure = 1,
    FailedToRegisterScheduledTask = 2,
    UpdateRoutineFailed = 3,
}
