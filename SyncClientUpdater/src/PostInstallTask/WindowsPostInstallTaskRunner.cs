/*
 * Runs the single asset flagged RunOnInstall from a newly installed collection as a post-install
 * script, and does nothing if no asset is flagged. The executable's size and SHA-256 checksum are
 * compared with the manifest values before it starts, and a mismatch throws
 * PostInstallFileTamperedException. Its stdout and stderr lines are logged as info and error. A
 * run over five minutes kills the whole process tree, and a nonzero exit code throws
 * PostInstallTaskFailedException.
 */
using System.Diagnostics;
using SyncClientUpdater.Assets;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.PostInstallTask;

internal class WindowsPostInstallTaskRunner : IPostInstallTaskRunner
{
    /// <summary>
    /// 5 * 60 * 1000 = 300000 ms, five minutes.
    /// </summary>
    private const int CANCEL_TASK_AFTER_MS = 5 * 60 * 1000;

    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

    public async Task RunPostInstall(AssetCollection assetCollection)
    {
        // SingleOrDefault throws if more than one asset is flagged, which the caller turns into a
        // failed update.
        var postInstallAsset = assetCollection
            .Where(asset => asset.RunOnInstall)
            .ToList()
            .SingleOrDefault();

        if (postInstallAsset is null) return;

        // The script path is the base directory plus the asset's relative directory, then its file
        // name.
        var pathToExecutable = (assetCollection.BaseDirectory + postInstallAsset.RelativeDirectory)
            .WithFile(postInstallAsset.FileName);

        using var process = new Process();
        process.StartInfo = new ProcessStartInfo(pathToExecutable)
        {
            WorkingDirectory = assetCollection.BaseDirectory,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        process.OutputDataReceived += (sender, args) =>
        {
            if (string.IsNullOrWhiteSpace(args.Data)) return;
            Logger.Info(args.Data);
        };

        process.ErrorDataReceived += (sender, args) =>
        {
            if (string.IsNullOrWhiteSpace(args.Data)) return;
            Logger.Error(args.Data);
        };

        Logger.Info("Verifying post install script: {Script}", pathToExecutable);
        // This stream stays open with FileShare.Read until the method ends, so while the check and
        // the run happen, other handles can open the file only for reading.
        await using var postInstallFile =
            new FileStream(pathToExecutable, FileMode.Open, FileAccess.Read, FileShare.Read);
        var fileInfo = new FileInfo(pathToExecutable);
        // Both the size and the hash must match; either mismatch stops the script from starting.
        if (fileInfo.Length != postInstallAsset.SizeInBytes ||
            HashUtils.HashWithSha256(fileInfo) != postInstallAsset.Checksum)
            throw new PostInstallFileTamperedException(pathToExecutable);

        Logger.Info("Running post install script: {Script}", pathToExecutable);

        using var postInstallActivity =
            ActivitySourceCache.ActivitySource.StartActivity("Run Post Install Script", [
                new KeyValuePair<string, object?>("script", pathToExecutable)
            ]);

        process.Start();

        // Reading starts after Start, and each non-blank line reaches the handlers above.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using var cancellationTokenSource = new CancellationTokenSource();
        cancellationTokenSource.CancelAfter(CANCEL_TASK_AFTER_MS);
        // If the timeout fires, the script is killed and the wait's OperationCanceledException is
        // rethrown, which the caller turns into a failed update.
        try
        {
            await process.WaitForExitAsync(cancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            process.Kill(entireProcessTree: true);
            throw;
        }

        // The exit code is read only once the wait has completed without timing out.
        if (process.ExitCode != 0)
            throw new PostInstallTaskFailedException(pathToExecutable, process.ExitCode);
    }
}
