/*
 * Repairs the task schedule for an executable path when the implementation finds that a repair is
 * required.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.TaskScheduling;

internal interface ITaskScheduleRepairer
{
    void RepairIfRequired(FilePath filePath);
}
