/*
 * Returns one OpenTelemetryMeter per meter name, creating the underlying Meter on the first
 * request.
 */
using System.Diagnostics.Metrics;

namespace SyncClientUpdater.Telemetry;

public static class MeterCache
{
    private static readonly Dictionary<string, OpenTelemetryMeter> Meters = new();

    public static IMeter GetOrCreateMeter(string name)
    {
        // Asking again for a name that has already been used returns the same wrapper, so its
        // counter cache is shared.
        if (Meters.TryGetValue(name, out var meter))
        {
            return meter;
        }

        meter = new OpenTelemetryMeter(new Meter(name));
        Meters[name] = meter;
        return meter;
    }
}
