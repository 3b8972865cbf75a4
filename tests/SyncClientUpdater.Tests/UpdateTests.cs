using SyncClientUpdater.Feed;

namespace SyncClientUpdater.Tests;

public class UpdateTests : IDisposable
{
    /// <summary>
    /// The script writes its marker file into its working directory. The assertions look for it in
    /// the client root, so the script is expected to run there.
    /// </summary>
    private const string Script = "#!/bin/sh\necho ran > post-install-ran.txt\n";
    private readonly TestInstallation _installation = new();

    public void Dispose() => _installation.Dispose();

    private string ClientFile(string relativePath) => Path.Combine(_installation.ClientRoot, relativePath);

    /// <summary>
    /// This only publishes the release and points the feed at the folder. The install itself
    /// happens on the next UpdateClient.
    /// </summary>
    private void InstallVersionOne()
    {
        _installation.AddRelease("client", "1.0.0.0", new() { ["app.dll"] = "one", ["lib/data.txt"] = "data one" });
        _installation.WriteOverrideConfig(new { fileSystemFeedDirectory = _installation.FeedRoot });
    }

    [Fact]
    public async Task ClientIsUpdatedFromTheFileSystemFeedAndThenFindsNoUpdate()
    {
        InstallVersionOne();
        await _installation.UpdateClient();
        _installation.AddRelease("client", "2.0.0.0",
            new() { ["app.dll"] = "two", ["lib/data.txt"] = "data two", ["setup.exe"] = Script }, runOnInstall: "setup.exe");

        await _installation.UpdateClient();

        Assert.Equal("two", File.ReadAllText(ClientFile("app.dll")));
        Assert.Equal("data two", File.ReadAllText(ClientFile("lib/data.txt")));
        Assert.True(File.Exists(ClientFile("post-install-ran.txt")));
        Assert.Equal("2.0.0.0", _installation.ReadInstalledVersion(_installation.ClientRoot));
        // The applied package is kept under packages/current, and no ".old" copy of the replaced
        // file remains.
        Assert.True(File.Exists(ClientFile("packages/current/client-2.0.0.0.zip")));
        Assert.False(File.Exists(ClientFile("app.dll.old")));

        File.Delete(ClientFile("post-install-ran.txt"));
        await _installation.UpdateClient();
        Assert.False(File.Exists(ClientFile("post-install-ran.txt")));
    }

    /// <summary>
    /// The three cases are a setup script that exits with 3, a package checksum overridden with a
    /// fixed string, and a version file that cannot be written.
    /// </summary>
    [Theory]
    [InlineData("#!/bin/sh\nexit 3\n", null, false)]
    [InlineData(Script, "0000000000000000000000000000000000000000000000000000000000000000", false)]
    [InlineData(Script, null, true)]
    public async Task FailedUpdateLeavesTheOldFilesAndVersion(string script, string? packageChecksum, bool versionFileOnAFullDisk)
    {
        InstallVersionOne();
        await _installation.UpdateClient();
        _installation.AddRelease("client", "2.0.0.0", new() { ["app.dll"] = "two", ["setup.exe"] = script },
            runOnInstall: "setup.exe", checksumOverride: packageChecksum);
        if (versionFileOnAFullDisk)
        {
            // Every write to /dev/full fails with "No space left on device".
            File.Delete(ClientFile("config/version.json"));
            File.CreateSymbolicLink(ClientFile("config/version.json"), "/dev/full");
        }

        var exception = await Assert.ThrowsAsync<UpdateRoutineException>(() => _installation.UpdateClient());

        Assert.Equal(ExitCode.UpdateRoutineFailed, ExitCodeUtils.GetExitCode(exception));
        Assert.Equal("one", File.ReadAllText(ClientFile("app.dll")));
        Assert.False(File.Exists(ClientFile("setup.exe")));
        // With the version file linked to /dev/full, it is not read back here.
        if (!versionFileOnAFullDisk)
            Assert.Equal("1.0.0.0", _installation.ReadInstalledVersion(_installation.ClientRoot));
    }

    [Fact]
    public async Task SoftDeletedFilesOfAnEarlierRunAreDeletedAndAnUnreadableVersionMeansAFullInstall()
    {
        InstallVersionOne();
        Directory.CreateDirectory(Path.Combine(_installation.ClientRoot, "config"));
        File.WriteAllText(ClientFile("config/version.json"), """{"installedVersion": "not a version"}""");
        File.WriteAllText(ClientFile("app.dll.old"), "");
        File.WriteAllText(ClientFile("app.dll.old3"), "");
        File.WriteAllText(ClientFile("app.dll.older"), "");

        await _installation.UpdateClient();

        // Only the exact ".old" suffix and ".old" plus digits count as soft-deleted.
        // "app.dll.old3" is removed, while "app.dll.older" stays.
        Assert.False(File.Exists(ClientFile("app.dll.old")));
        Assert.False(File.Exists(ClientFile("app.dll.old3")));
        Assert.True(File.Exists(ClientFile("app.dll.older")));
        Assert.Equal("1.0.0.0", _installation.ReadInstalledVersion(_installation.ClientRoot));
    }

    [Fact]
    public void ExitCodeTellsTheScheduleFromTheUpdateFailures()
    {
        // The directory only serves to build the exception. Nothing is read from it.
        var updateFailure = new UpdateRoutineException(FilePathing.AbsoluteDirectory.FromPath("/tmp"), AppIdentifier.Default_Client);

        // An AggregateException is searched for an UpdateRoutineException even alongside other
        // errors. A wrapped TaskSchedulerException is not unwrapped, so it gives plain Failure.
        Assert.Equal(ExitCode.FailedToRegisterScheduledTask, ExitCodeUtils.GetExitCode(new TaskSchedulerException(new Exception())));
        Assert.Equal(ExitCode.UpdateRoutineFailed, ExitCodeUtils.GetExitCode(new AggregateException(new Exception(), updateFailure)));
        Assert.Equal(ExitCode.Failure, ExitCodeUtils.GetExitCode(new AggregateException(new TaskSchedulerException(new Exception()))));
        Assert.Equal(ExitCode.Failure, ExitCodeUtils.GetExitCode(new HttpRequestException()));
    }
}
