/*
 * Builds an OpenTelemetry meter provider and tracer provider that describe this service in the
 * same way and export over OTLP to a fixed collector endpoint. Only the meters and activity
 * sources whose names are passed in are collected, so these names must match the ones used with
 * MeterCache and ActivitySourceCache. The caller keeps the returned MeterAndTracerProviders and
 * disposes it to shut both providers down.
 */
using System.Diagnostics.CodeAnalysis;
using OpenTelemetry;
using OpenTelemetry.Exporter;
using OpenTelemetry.Metrics;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using SyncClientUpdater.Config;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Telemetry;

[ExcludeFromCodeCoverage]
internal static class TelemetryScope
{
    private static readonly Uri ApmEndpoint = new("https://apm.collector.example/");

    public static MeterAndTracerProviders Create
        (OverrideConfig overrideConfig, params string[] names)
    {
        // Both exporters share this setup, so metrics and traces go to the same endpoint.
        void ConfigureOtlpExporter(OtlpExporterOptions options)
        {
            options.Endpoint = ApmEndpoint;
        }

        var meterProvider = Sdk.CreateMeterProviderBuilder()
            .ConfigureResource(resourceBuilder =>
            {
                // The service version comes from the entry assembly's file version and may be
                // null. The machine name identifies the instance.
                resourceBuilder.AddService(
                    "SyncClientUpdater",
                    serviceVersion: VersionUtils.GetAssemblyVersion(),
                    serviceInstanceId: Environment.MachineName);
                // The execution root is the application's base directory. The devMode value comes
                // from the override configuration passed in.
                resourceBuilder.AddAttributes(new Dictionary<string, object>
                {
                    ["executionRoot"] = AppContext.BaseDirectory,
                    ["devMode"] = overrideConfig.IsDevMode
                });
                // Every run built here is tagged ci = true.
                resourceBuilder.AddAttributes(new Dictionary<string, object>
                {
                    ["ci"] = true
                });
            })
            // This tells the meter built using MeterProviderBuilder to
            // subscribe to the named meters.
            .AddMeter(names)
            .AddOtlpExporter(ConfigureOtlpExporter);

        // The tracer resource repeats the meter resource exactly, so the two signals carry the
        // same attributes. A change to one builder belongs in the other as well.
        var tracerProvider = Sdk.CreateTracerProviderBuilder()
            .ConfigureResource(resourceBuilder =>
            {
                resourceBuilder.AddService(
                    "SyncClientUpdater",
                    serviceVersion: VersionUtils.GetAssemblyVersion(),
                    serviceInstanceId: Environment.MachineName);
                resourceBuilder.AddAttributes(new Dictionary<string, object>
                {
                    ["executionRoot"] = AppContext.BaseDirectory,
                    ["devMode"] = overrideConfig.IsDevMode
                });
                resourceBuilder.AddAttributes(new Dictionary<string, object>
                {
                    ["ci"] = true
                });
            })
            .AddSource(names)
            .AddOtlpExporter(ConfigureOtlpExporter);

        // Nothing is collected until Build runs. The meter provider is built before the tracer
        // provider.
        return new MeterAndTracerProviders(meterProvider.Build(), tracerProvider.Build());
    }
}
