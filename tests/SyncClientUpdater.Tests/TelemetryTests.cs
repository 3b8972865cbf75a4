/*
 * Checks that one client update emits a single stopped "Update" activity and bumps the attempt and
 * success counters. Listeners capture the program's activity sources and meters before the update
 * runs. The collected activities and summed counter values are then checked against the release
 * that was installed.
 */
using System.Diagnostics;
using System.Diagnostics.Metrics;

namespace SyncClientUpdater.Tests;

public class TelemetryTests : IDisposable
{
    private readonly TestInstallation _installation = new();

    public void Dispose() => _installation.Dispose();

    /// <summary>
    /// Listens as TelemetryScope does, to the sources and meters named "SyncClientUpdater.*".
    /// </summary>
    [Fact]
    public async Task AnUpdateRecordsItsTaggedActivityAndCounters()
    {
        // Both listeners filter on this prefix, so activities and instruments from other libraries
        // are ignored.
        static bool IsProgramName(string name) => name.StartsWith("SyncClientUpdater.");
        var activities = new List<Activity>();
        var counts = new Dictionary<string, long>();
        // Returning AllDataAndRecorded from Sample makes sources create activities with tags. Only
        // activities that have stopped reach the list.
        using var activityListener = new ActivityListener
        {
            ShouldListenTo = source => IsProgramName(source.Name),
            Sample = (ref ActivityCreationOptions<ActivityContext> _) => ActivitySamplingResult.AllDataAndRecorded,
            ActivityStopped = activities.Add
        };
        ActivitySource.AddActivityListener(activityListener);
        using var meterListener = new MeterListener
        {
            InstrumentPublished = (instrument, listener) =>
            {
                if (IsProgramName(instrument.Meter.Name))
                    listener.EnableMeasurementEvents(instrument);
            }
        };
        // Values are summed per instrument name. For example, two measurements of 1 on
        // "update.attempt.count" would read as 2.
        meterListener.SetMeasurementEventCallback<long>((instrument, value, _, _) =>
            counts[instrument.Name] = counts.GetValueOrDefault(instrument.Name) + value);
        // Start must come after the callback is set, so that instruments already published get
        // their measurement events enabled.
        meterListener.Start();
        _installation.AddRelease("client", "1.0.0.0", new() { ["app.dll"] = "one" });
        _installation.WriteOverrideConfig(new { fileSystemFeedDirectory = _installation.FeedRoot });

        await _installation.UpdateClient();

        var update = Assert.Single(activities, activity => activity.OperationName == "Update");
        Assert.Equal("client", update.GetTagItem("application")?.ToString());
        Assert.Equal("win_x64", update.GetTagItem("channel"));
        Assert.Equal("0.0.0.0", update.GetTagItem("fromVersion"));
        Assert.Equal("1.0.0.0", update.GetTagItem("toVersion"));
        Assert.Equal(1, counts["update.attempt.count"]);
        Assert.Equal(1, counts["update.success.count"]);
    }
}
