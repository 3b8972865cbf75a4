/*
 * Adapts a System.Diagnostics.ActivitySource to the project's IActivitySource, starting
 * client-kind activities and wrapping each one in an OpenTelemetryActivity.
 */
using System.Diagnostics;

namespace SyncClientUpdater.Telemetry;

public class ActivitySource : IActivitySource
{
    private readonly System.Diagnostics.ActivitySource _activitySource;

    public ActivitySource(System.Diagnostics.ActivitySource activitySource)
    {
        _activitySource = activitySource;
    }

    public IActivity StartActivity(string name, IEnumerable<KeyValuePair<string, object?>>? tags = null)
    {
        // With a default parent context, StartActivity takes Activity.Current as the parent.
        // StartActivity can return null when nothing listens, and the wrapper's null-conditional
        // calls absorb that.
        return new OpenTelemetryActivity(_activitySource.StartActivity(
            ActivityKind.Client,
            parentContext: default,
            tags,
            links: null,
            startTime: default,
            name
        )!);
    }
}
