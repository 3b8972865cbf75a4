/*
 * A scheduled task that exposes its executable path and whether it is scheduled to run.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal interface IScheduledTask
{
    FilePath ExecutablePath { get; }
    bool IsScheduledToRun();
}
