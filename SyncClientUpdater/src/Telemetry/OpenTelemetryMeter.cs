/*
 * Wraps a Meter and caches the counters it creates by name, so that every instrument name is
 * created only once per meter.
 */
using System.Diagnostics.Metrics;

namespace SyncClientUpdater.Telemetry;

public class OpenTelemetryMeter : IMeter
{
    private readonly Meter _meter;

    private readonly Dictionary<string, OpenTelemetryCounter> _counters;

    public OpenTelemetryMeter(Meter meter)
    {
        _meter = meter;
        _counters = new Dictionary<string, OpenTelemetryCounter>();
    }

    public string Name => _meter.Name;

    public ICounter GetOrCreateCounter(string name)
    {
        // A repeated name returns the cached wrapper. For example, two calls with "runs" both
        // increment the same Counter<long> instead of creating a second instrument.
        if (_counters.TryGetValue(name, out var counter))
        {
            return counter;
        }

        counter = new OpenTelemetryCounter(_meter.CreateCounter<long>(name));
        _counters[name] = counter;
        return counter;
    }
}
