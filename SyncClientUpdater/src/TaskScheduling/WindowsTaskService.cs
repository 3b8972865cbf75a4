/*
 * Wraps the shared TaskService instance to look up, register and delete tasks by path, turning
 * each registered task into TaskScheduleDetails. GetTask returns None when no task exists at the
 * path. CreateOrUpdateTask replaces any definition already registered at the same path.
 */
using CSharpFunctionalExtensions;
using Microsoft.Win32.TaskScheduler;
using SyncClientUpdater.FilePathing;
using Task = Microsoft.Win32.TaskScheduler.Task;

namespace SyncClientUpdater.TaskScheduling;

internal class WindowsTaskService : IWindowsTaskService
{
    private const string Author = "Dorlavex";

    private const string Description =
        "Keeps the Sync Client up to date. If this task is disabled then you will not receive bug fixes or new features/functionality.";

    private const string SystemUserId = "SYSTEM";

    public Maybe<TaskScheduleDetails> GetTask(
        string taskPath)
    {
        var task = TaskService.Instance.GetTask(taskPath);
        if (task == null)
        {
            return Maybe<TaskScheduleDetails>.None;
        }

        return new TaskScheduleDetails(task.Enabled, task.NextRunTime);
    }

    public TaskScheduleDetails CreateOrUpdateTask(
        string taskPath,
        DateTime startBoundary,
        RepetitionPattern repetitionPattern,
        FilePath executablePath)
    {
        var taskDefinition = TaskService.Instance.NewTask();
        taskDefinition.RegistrationInfo.Author = Author;
        taskDefinition.RegistrationInfo.Description = Description;
        taskDefinition.Principal.RunLevel = TaskRunLevel.Highest;

        // The trigger fires daily with no end boundary; the repetition pattern passed in sets the
        // runs within each day.
        var trigger = new DailyTrigger
        {
            Enabled = true,
            StartBoundary = startBoundary,
            EndBoundary = DateTime.MaxValue,
            DaysInterval = 1,
            Repetition = repetitionPattern
        };
        taskDefinition.Triggers.Add(trigger);

        var action = new ExecAction(executablePath);
        taskDefinition.Actions.Add(action);

        // CreateOrUpdate replaces a task already registered at this path. The task runs as SYSTEM
        // with a service-account logon, so no password is passed, and the RunLevel set above gives
        // it highest privileges.
        var task = TaskService.Instance.RootFolder.RegisterTaskDefinition(
            taskPath,
            taskDefinition,
            TaskCreation.CreateOrUpdate,
            SystemUserId,
            null,
            TaskLogonType.ServiceAccount);

        return new TaskScheduleDetails(task.Enabled, task.NextRunTime);
    }


    public void Delete(
        string taskPath)
    {
        // Passing false means no exception is raised when no task exists at the path, so deleting
        // twice does no harm.
        TaskService.Instance.RootFolder.DeleteTask(
            taskPath,
            false);
    }
}
