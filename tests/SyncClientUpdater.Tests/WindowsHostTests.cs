/*
 * Exercises the scheduled-task repair, the task move during a self-update and the folder lock,
 * with task definitions stored as JSON files under the test's temp folder. The constructor points
 * an environment variable at that folder, and Dispose restores the previous value before deleting
 * the installation. Because the variable is process-wide, this relies on the assembly's disabled
 * test parallelization.
 */
using Microsoft.Extensions.DependencyInjection;
using SyncClientUpdater.DirectoryLock;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.TaskScheduling;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Tests;

/// <summary>
/// The schedule repair, the self-update's task move and the folder lock, on the stand-ins for
/// Windows' Task Scheduler and folder ACLs.
/// </summary>
public class WindowsHostTests : IDisposable
{
    /// <summary>
    /// The tasks folder is redirected through this variable. The prior value is captured first so
    /// that Dispose can restore it, including restoring it to null.
    /// </summary>
    private const string TasksDirectoryVariable = "SYNC_CLIENT_UPDATER_TASKS_DIR";
    private readonly TestInstallation _installation = new();
    private readonly string? _tasksDirectory = Environment.GetEnvironmentVariable(TasksDirectoryVariable);

    public WindowsHostTests() =>
        Environment.SetEnvironmentVariable(TasksDirectoryVariable, Path.Combine(_installation.Root, "tasks"));

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(TasksDirectoryVariable, _tasksDirectory);
        _installation.Dispose();
    }

    /// <summary>
    /// This expects exactly one task file anywhere under the tasks folder. Zero or several files
    /// make Single throw.
    /// </summary>
    private string TaskFile => Directory.EnumerateFiles(Path.Combine(_installation.Root, "tasks"), "*.json", SearchOption.AllDirectories).Single();

    [Fact]
    public void ScheduleRepairCreatesAMissingTaskLeavesAScheduledOneAndRegistersADisabledOneAgain()
    {
        using var services = _installation.BuildServices();
        var repairer = services.GetRequiredService<ITaskScheduleRepairer>();
        var scheduler = services.GetRequiredService<ITaskScheduler>();
        // The executable does not need to exist, because only its path is written into the task.
        var executable = FilePath.From(Path.Combine(_installation.UpdaterRoot, "SyncClientUpdater.exe"));

        repairer.RepairIfRequired(executable);
        var created = File.ReadAllText(TaskFile);
        Assert.True(scheduler.GetTask(executable).Value.IsScheduledToRun());
        Assert.Contains(executable.ToString(), created);
        // The new task repeats hourly.
        Assert.Contains("\"interval\": \"01:00:00\"", created);

        // A second repair leaves the task file byte for byte unchanged.
        repairer.RepairIfRequired(executable);
        Assert.Equal(created, File.ReadAllText(TaskFile));

        // The text replacement depends on the serialized layout, with "enabled" directly before
        // "userId" at a two-space indent. If the formatting changes, the task is not disabled and
        // the following assertion fails.
        File.WriteAllText(TaskFile, created.Replace("\"enabled\": true,\n  \"userId\"", "\"enabled\": false,\n  \"userId\""));
        Assert.False(scheduler.GetTask(executable).Value.IsScheduledToRun());
        repairer.RepairIfRequired(executable);
        Assert.True(scheduler.GetTask(executable).Value.IsScheduledToRun());
    }

    [Fact]
    public async Task UpdaterAndClientAreUpdatedTogetherAndTheTaskMovesToTheNewExecutable()
    {
        _installation.WriteOverrideConfig(new { fileSystemFeedDirectory = _installation.FeedRoot });
        _installation.AddRelease("updater", "2.0.0.0", new() { ["SyncClientUpdater.exe"] = "new updater", ["config.txt"] = "updater" });
        _installation.AddRelease("client", "3.0.0.0", new() { ["client.txt"] = "client" });
        await using var services = _installation.BuildServices();
        var scheduler = services.GetRequiredService<ITaskScheduler>();
        var currentExecutable = ProcessUtils.GetCurrentProcessExecutablePath();
        // The task first points at the running test host, so the updater's self-update has a task
        // to move.
        services.GetRequiredService<ITaskScheduleRepairer>().RepairIfRequired(currentExecutable);

        // Both candidates are run in one orchestrator run, updater first. Afterwards the task
        // points only at the new updater executable.
        await _installation.Update([
            new UpdateCandidate(AbsoluteDirectory.FromPath(_installation.UpdaterRoot), AppIdentifier.Default_Updater),
            new UpdateCandidate(AbsoluteDirectory.FromPath(_installation.ClientRoot), AppIdentifier.Default_Client)
        ]);

        Assert.Equal("2.0.0.0", _installation.ReadInstalledVersion(_installation.UpdaterRoot));
        Assert.Equal("3.0.0.0", _installation.ReadInstalledVersion(_installation.ClientRoot));
        Assert.Equal("client", File.ReadAllText(Path.Combine(_installation.ClientRoot, "client.txt")));
        Assert.True(scheduler.GetTask(FilePath.From(Path.Combine(_installation.UpdaterRoot, "SyncClientUpdater.exe"))).HasValue);
        Assert.True(scheduler.GetTask(currentExecutable).HasNoValue);
    }

    [Fact]
    public void LockedFolderIsWritableByItsOwnerAlone()
    {
        using var services = _installation.BuildServices();
        // The folder starts as 0777. Locking must strip group and other write permission, which
        // leaves 0755.
        File.SetUnixFileMode(_installation.UpdaterRoot, (UnixFileMode)0b111_111_111);

        services.GetRequiredService<IDirectoryLocker>().LockDirectoryForAdminOnlyWrites(AbsoluteDirectory.FromPath(_installation.UpdaterRoot));

        Assert.Equal((UnixFileMode)0b111_101_101, File.GetUnixFileMode(_installation.UpdaterRoot));
    }
}
