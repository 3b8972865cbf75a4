namespace SyncClientUpdater.Telemetry;

/// <summary>
/// A started activity; disposing it ends the span.
/// </summary>
public interface IActivity : IDisposable
{
    void SetTag(string key, string value);
}
