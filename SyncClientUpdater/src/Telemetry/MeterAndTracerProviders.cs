/*
 * Owns the meter and tracer providers built by TelemetryScope and releases both together when it
 * is disposed.
 */
namespace SyncClientUpdater.Telemetry;

public sealed class MeterAndTracerProviders : IDisposable
{
    private readonly IDisposable _meterProvider;

    private readonly IDisposable _tracerProvider;

    public MeterAndTracerProviders(IDisposable meterProvider, IDisposable tracerProvider)
    {
        _meterProvider = meterProvider;
        _tracerProvider = tracerProvider;
    }

    public void Dispose()
    {
        // The meter provider is disposed first and the tracer provider second.
        _meterProvider.Dispose();
        _tracerProvider.Dispose();
    }
}
