namespace SyncClientUpdater.Telemetry;

public interface ICounter
{
    string Name { get; }

    /// <summary>
    /// Adds exactly one per call; no amount can be given.
    /// </summary>
    void Increment();
}
