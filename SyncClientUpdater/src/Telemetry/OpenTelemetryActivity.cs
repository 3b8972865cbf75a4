/*
 * Wraps a possibly null Activity so that callers can tag and dispose it without checking for null.
 */
using System.Diagnostics;

namespace SyncClientUpdater.Telemetry;

public sealed class OpenTelemetryActivity : IActivity
{
    private readonly Activity? _activity;

    public OpenTelemetryActivity(Activity activity)
    {
        _activity = activity;
    }

    public void Dispose()
    {
        // Disposing the activity ends it.
        _activity?.Dispose();
    }

    public void SetTag(string key, string value)
    {
        _activity?.SetTag(key, value);
    }
}
