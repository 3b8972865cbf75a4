namespace SyncClientUpdater.Telemetry;

/// <summary>
/// Starts named activities, with tags given as a collection or as separate pairs.
/// </summary>
public interface IActivitySource
{
    IActivity StartActivity(string name, IEnumerable<KeyValuePair<string, object?>>? tags = null);

    IActivity StartActivity(string name, params KeyValuePair<string, object?>[] tags) =>
        StartActivity(name, (IEnumerable<KeyValuePair<string, object?>>)tags);
}
