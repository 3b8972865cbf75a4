/*
 * Exposes a long counter that only ever counts up by one.
 */
using System.Diagnostics.Metrics;

namespace SyncClientUpdater.Telemetry;

public class OpenTelemetryCounter : ICounter
{
    private readonly Counter<long> _counter;

    public OpenTelemetryCounter(Counter<long> counter)
    {
        _counter = counter;
    }

    public string Name => _counter.Name;

    public void Increment()
    {
        // Each call adds 1 without tags.
        _counter.Add(1);
    }
}
