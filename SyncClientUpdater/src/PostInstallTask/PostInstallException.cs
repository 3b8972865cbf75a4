/*
 * Exceptions for post-install tasks: one reports a script that seems to have been tampered with,
 * the other a failed task run with its exit code.
 */
namespace SyncClientUpdater.PostInstallTask;

public class PostInstallFileTamperedException : Exception
{
    public PostInstallFileTamperedException(string taskName)
        : base("Post-install script " + taskName + " seems to have been tampered with")
    {
    }
}

public class PostInstallTaskFailedException : Exception
{
    public PostInstallTaskFailedException(string taskName, int exitCode)
        : base($"Failed to run post install task: {taskName}. Exit code: {exitCode}")
    {
    }
}
