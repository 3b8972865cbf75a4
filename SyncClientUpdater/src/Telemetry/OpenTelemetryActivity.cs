using System.Diagnostics;

namespace SyncClientUpdater.Telemetry;

public sealed class OpenTelemetryActivity : IActivity
{
    /// <summary>
    /// Nullable because the source may hand out null when nothing is listening. Every member then
    /// becomes a no-op.
    /// </summary>
    private readonly Activity? _startActivity;

    public OpenTelemetryActivity(Activity startActivity)
    {
        _startActivity = startActivity;
    }

    public void Dispose()
    {
        _startActivity?.Dispose();
    }

    public void SetTag(string key, string value)
    {
        _startActivity?.SetTag(key, value);
    }
}
