/*
 * Holds one process-wide IActivitySource named "SyncClientUpdater.Run". TelemetryScope.Create
 * needs this name among its names for these traces to be exported.
 */
namespace SyncClientUpdater.Telemetry;

public static class ActivitySourceCache
{
    private const string ActivitySourceName = "SyncClientUpdater.Run";


    private static readonly Lazy<IActivitySource> LazyActivitySource = new(() =>
        new ActivitySource(new System.Diagnostics.ActivitySource(ActivitySourceName)));


    /// <summary>
    /// Reading Value here creates the source as soon as the class's static fields initialize.
    /// </summary>
    public static readonly IActivitySource ActivitySource = LazyActivitySource.Value;
}
