namespace SyncClientUpdater.Telemetry;

public interface IMeter
{
    string Name { get; }

    /// <summary>
    /// Repeated calls with the same name are meant to give back the same counter.
    /// </summary>
    ICounter GetOrCreateCounter(string name);
}
