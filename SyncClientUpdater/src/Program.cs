/*
 * Entry point of the updater. It sets up NLog output to the console and a file, builds the service
 * container, and opens a telemetry scope from the override config. It then repairs the scheduled
 * task before running the update orchestrator over two candidates: the updater's own directory and
 * its parent directory as the client. Any exception is logged as fatal, counted, and mapped to an
 * exit code; otherwise Ok is returned.
 */
using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using SyncClientUpdater;
using SyncClientUpdater.Canary;
using SyncClientUpdater.Config;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.TaskScheduling;
using SyncClientUpdater.Util;


internal static class Program
{
    public static async Task<int> Main()
    {
        var exitCode = ExitCode.Failure;

        // Runs first so that the version line and any later failure reach both log targets.
        ConfigureLogging();

        var logger = LogManager.GetCurrentClassLogger();
        var serviceCollection = new ServiceCollection();

        logger.Info("Sync Client Updater Version {Version} started.", VersionUtils.GetAssemblyVersion());

        // Building the provider and fetching the override config happen outside the try, so an
        // exception there leaves Main without the exit-code mapping. The provider and the
        // telemetry scope are disposed when Main ends, telemetry first, after LogManager.Shutdown
        // has already run.
        await using var serviceProvider = serviceCollection.RegisterServices().BuildServiceProvider();

        var overrideConfigProvider = serviceProvider.GetRequiredService<IOverrideConfigProvider>();
        using var telemetry = TelemetryScope.Create(overrideConfigProvider.FetchConfig(), "SyncClientUpdater.*");
        var meter = MeterCache.GetOrCreateMeter("SyncClientUpdater.RunMetrics");
        try
        {
            using (ActivitySourceCache.ActivitySource.StartActivity("Run Auto Updater"))
            {
                using (ActivitySourceCache.ActivitySource.StartActivity("Check Task Scheduler"))
                {
                    var scheduleRepairService = serviceProvider.GetRequiredService<ITaskScheduleRepairer>();
                    // Runs before any update, using the current executable's path. A
                    // TaskSchedulerException thrown here becomes FailedToRegisterScheduledTask.
                    scheduleRepairService.RepairIfRequired(ProcessUtils.GetCurrentProcessExecutablePath());
                }

                var updateOrchestrator = serviceProvider.GetRequiredService<UpdateOrchestrator>();
                // ToList runs the iterator once, so the candidate list is fixed before the
                // orchestrator starts.
                var updateCandidates = CreateUpdateCandidates().ToList();
                await updateOrchestrator.Run(updateCandidates);
                // run.count is counted only after Run completes, while failures increment
                // failure.count in the catch block.
                meter.GetOrCreateCounter("run.count").Increment();

                exitCode = ExitCode.Ok;
            }
        }
        catch (Exception exception)
        {
            logger.Fatal(exception);
            meter.GetOrCreateCounter("failure.count").Increment();
            exitCode = ExitCodeUtils.GetExitCode(exception);
        }
        finally
        {
            logger.Info("Sync Client Updater exiting.");
            // Flushes and closes the NLog targets, including the file target that KeepFileOpen
            // holds open.
            LogManager.Shutdown();
        }

        return (int)exitCode;
    }

    private static IEnumerable<UpdateCandidate> CreateUpdateCandidates()
    {
        var installerInstallationRoot = AbsoluteDirectory.FromPath(AppContext.BaseDirectory);

        // The updater comes first, then the client in the parent directory. For example, a base of
        // C:\App\Updater\ gives a client root of C:\App\.
        yield return new UpdateCandidate(installerInstallationRoot, AppIdentifier.Default_Updater);
        yield return new UpdateCandidate(installerInstallationRoot.Append(RelativeDirectory.FromPath("..")), AppIdentifier.Default_Client);
    }

    private static void ConfigureLogging()
    {
        LogManager.Setup().LoadConfiguration(builder =>
        {
            // The console output is JSON with four attributes and has no exception field; only the
            // file layout below writes the exception's ToString.
            var jsonLayout = new JsonLayout
            {
                Attributes =
                {
                    new JsonAttribute("timestamp", "${longdate}"),
                    new JsonAttribute("log.logger", "${logger}"),
                    new JsonAttribute("log.level", "${level:upperCase=true}"),
                    new JsonAttribute("message", "${message}"),
                }
            };

            builder
                .ForLogger().FilterMinLevel(LogLevel.Info)
                .WriteToConsole(layout: jsonLayout);

            // Writes one file per day under logs beside the executable. A file is archived once it
            // grows beyond 1048576 bytes (1 MiB), and at most 60 archives, none older than 30
            // days, are kept.
            var logToFile = new FileTarget
            {
                FileName = $"${{basedir}}{Path.DirectorySeparatorChar}logs{Path.DirectorySeparatorChar}autoupdater.${{shortdate}}.log",
                Layout = "${longdate}|${level:uppercase=true}|${logger}|${message}|${exception:format=ToString}",
                ArchiveAboveSize = 1048576,
                MaxArchiveDays = 30,
                MaxArchiveFiles = 60,
                KeepFileOpen = true
            };

            builder
                .ForLogger().FilterMinLevel(LogLevel.Info)
                .WriteTo(logToFile);
        });
    }
}
