/*
 * Registers the updater's services as singletons in a ServiceCollection and returns that same
 * collection, so the caller can chain BuildServiceProvider. Most entries map an interface to a
 * concrete type that the container builds when it is first resolved. The hosts provider is the
 * exception: it is built right away, from a directory one level above the executable's base
 * directory. No service type is registered twice, so no later registration replaces an earlier
 * one.
 */
using Microsoft.Extensions.DependencyInjection;
using SyncClientUpdater.Canary;
using SyncClientUpdater.Config;
using SyncClientUpdater.DirectoryLock;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Install;
using SyncClientUpdater.PostInstallTask;
using SyncClientUpdater.TaskScheduling;

namespace SyncClientUpdater;

public static class ContainerRegistrationExtensions
{
    /// <summary>
    /// Extends the concrete ServiceCollection rather than IServiceCollection and hands back the
    /// same instance, so Program can call BuildServiceProvider on the result.
    /// </summary>
    public static ServiceCollection RegisterServices(this ServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<ITaskScheduleRepairer, TaskScheduleRepairer>();
        serviceCollection.AddSingleton<ITaskScheduler, WindowsTaskScheduler>();
        serviceCollection.AddSingleton<IWindowsTaskService, WindowsTaskService>();
        serviceCollection.AddSingleton<IFileMoveJournalFactory, FileMoveJournalFactory>();
        serviceCollection.AddSingleton<IFileSystem, FileSystemFacade>();
        serviceCollection.AddSingleton<IKeyDirectoriesFactory, KeyDirectoriesFactory>();
        serviceCollection.AddSingleton<IVersionConfigProvider, VersionConfigProvider>();
        serviceCollection.AddSingleton<IDirectoryCleanupProcessor, DirectoryCleanupProcessor>();
        serviceCollection.AddSingleton<IFeedFactory, FileFirstFeedFactory>();
        serviceCollection.AddSingleton<IHttpFeedFactory, HttpFeedFactory>();
        serviceCollection.AddSingleton<IInstallationUpdaterFactory, InstallationUpdaterFactory>();
        serviceCollection.AddSingleton<IBrandingProvider, BrandingProvider>();
        serviceCollection.AddSingleton<IFeedHttpClientFactory, FeedHttpClientFactory>();
        serviceCollection.AddSingleton<IOverrideConfigProvider, OverrideConfigProvider>();
        serviceCollection.AddSingleton<IChannelBuilder, ChannelBuilder>();
        serviceCollection.AddSingleton<IApplicationRootKeyDirectories, ApplicationRootKeyDirectories>();
        // Registered under its concrete type with no interface, so callers resolve
        // UpdateOrchestrator directly.
        serviceCollection.AddSingleton<UpdateOrchestrator>();

        // AppContext.BaseDirectory is the directory of the running executable, and appending ".."
        // moves to its parent. Program uses that same parent as the client's installation root.
        var installerApplicationRoot = AbsoluteDirectory.FromPath(AppContext.BaseDirectory);
        var hostsFileDirectory = installerApplicationRoot.Append(RelativeDirectory.FromPath(".."));
        // Registered as a ready-made instance, so this HostsProvider and its HostsFileConfig are
        // created during registration rather than on first resolve.
        serviceCollection.AddSingleton<IHostsProvider>(new HostsProvider(new HostsFileConfig(hostsFileDirectory)));
        serviceCollection.AddSingleton<IChannelSuffixProviderFactory, ChannelSuffixProviderFactory>();

        serviceCollection.AddSingleton<IPostInstallTaskRunner, WindowsPostInstallTaskRunner>();
        serviceCollection.AddSingleton<IDirectoryLocker, WindowsDirectoryLocker>();
        serviceCollection.AddSingleton<IWindowsDirectoryInfoWrapperFactory, WindowsDirectoryInfoWrapperFactory>();

        // Adds the IHttpClientFactory infrastructure from Microsoft.Extensions.Http alongside the
        // registrations above.
        serviceCollection.AddHttpClient();

        return serviceCollection;
    }
}
