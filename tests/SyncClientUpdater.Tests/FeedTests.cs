using System.Net;
using System.Text.Json;
using SyncClientUpdater.Canary;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Tests;

public class FeedTests : IDisposable
{
    private const string ProductionHost = "updates.example";
    private const string DevelopmentHost = "updates-dev.example";
    private readonly TestInstallation _installation = new();

    public void Dispose() => _installation.Dispose();

    private string InstalledVersion => _installation.ReadInstalledVersion(_installation.ClientRoot);

    [Theory]
    [InlineData(false, ProductionHost)]
    [InlineData(true, DevelopmentHost)]
    public async Task WithNoFileSystemFeedTheClientIsUpdatedOverHttp(bool isDevMode, string host)
    {
        _installation.WriteOverrideConfig(new { isDevMode });
        _installation.AddRelease("client", "1.2.0.0", new() { ["app.dll"] = "one" });
        // Only the expected host is mapped. A request to the other host gets 404 and the update
        // fails.
        var handler = new FeedHandler(new() { [host] = _installation.FeedRoot });

        await _installation.UpdateClient(handler);

        Assert.Equal("one", File.ReadAllText(Path.Combine(_installation.ClientRoot, "app.dll")));
        Assert.Equal("1.2.0.0", InstalledVersion);
        Assert.All(handler.Requests, request => Assert.Equal(host, request.Request.RequestUri!.Host));
        // The package URI is "packages/" plus "{app}-{version}.zip".
        Assert.Contains(handler.Requests, request => request.Request.RequestUri!.AbsolutePath == "/packages/client-1.2.0.0.zip");
    }

    private FeedHandler PrepareChannels(object overrideConfig, params string[] hostLines)
    {
        _installation.WriteOverrideConfig(overrideConfig);
        _installation.AddRelease("client", "1.0.0.0", new() { ["app.dll"] = "base" });
        _installation.AddRelease("client", "2.0.0.0", new() { ["app.dll"] = "beta" }, channelFileName: "client-releases-v1.win_x64-beta.json");
        File.WriteAllLines(Path.Combine(_installation.ClientRoot, "hosts.jsonl"), hostLines);
        // No host is mapped, so the only HTTP the tests expect is the canary query, which answers
        // "beta".
        return new FeedHandler(new()) { CanarySuffix = "beta" };
    }

    [Fact]
    public async Task TheOverriddenSuffixWinsOverTheCanaryQuery()
    {
        // With a suffix override, no request is sent at all, not even the canary query.
        var handler = PrepareChannels(new { fileSystemFeedDirectory = _installation.FeedRoot, channelSuffixOverride = "beta" },
            """{"host": "a.example"}""");

        await _installation.UpdateClient(handler);

        Assert.Equal("2.0.0.0", InstalledVersion);
        Assert.Empty(handler.Requests);
    }

    [Theory]
    [InlineData(HttpStatusCode.OK, "2.0.0.0")]
    [InlineData(HttpStatusCode.NotFound, "1.0.0.0")]
    public async Task TheCanaryQueryPostsTheHostsAndItsSuffixPicksTheChannel(HttpStatusCode status, string expectedVersion)
    {
        // The line that isn't JSON is skipped and the repeated a.example is sent once. The body is
        // sorted before comparing because its order is not fixed.
        var handler = PrepareChannels(new { fileSystemFeedDirectory = _installation.FeedRoot },
            """{"host": "a.example"}""", "not json", """{"host": "b.example"}""", """{"host": "a.example"}""");
        handler.CanaryStatus = status;

        await _installation.UpdateClient(handler);

        Assert.Equal(expectedVersion, InstalledVersion);
        // Exactly one request is sent: the canary POST. Feed reads go to the file system.
        var (request, body) = Assert.Single(handler.Requests);
        Assert.Equal($"https://{ProductionHost}/channel-suffix-query", request.RequestUri!.ToString());
        Assert.Equal(["a.example", "b.example"], JsonSerializer.Deserialize<string[]>(body)!.Order());
        // The header holds the lowercase SHA-256 hex of the exact body sent.
        Assert.Equal(body.GetSHA256HexString().ToLowerInvariant(), Assert.Single(request.Headers.GetValues("x-amz-content-sha256")));
    }

    [Fact]
    public async Task AServerErrorFromTheCanaryQueryFailsTheRun()
    {
        var handler = PrepareChannels(new { fileSystemFeedDirectory = _installation.FeedRoot }, """{"host": "a.example"}""");
        // A 503, unlike a 404, throws instead of falling back. The run fails with ExitCode.Failure
        // before anything is installed.
        handler.CanaryStatus = HttpStatusCode.ServiceUnavailable;

        var exception = await Assert.ThrowsAsync<HttpRequestException>(() => _installation.UpdateClient(handler));

        Assert.Equal(ExitCode.Failure, ExitCodeUtils.GetExitCode(exception));
        Assert.False(File.Exists(Path.Combine(_installation.ClientRoot, "app.dll")));
    }

    [Fact]
    public async Task WithNoHostsNothingIsSentAndTheBaseChannelIsUsed()
    {
        // With no host lines, no canary query is sent.
        var handler = PrepareChannels(new { fileSystemFeedDirectory = _installation.FeedRoot });

        await _installation.UpdateClient(handler);

        Assert.Equal("1.0.0.0", InstalledVersion);
        Assert.Empty(handler.Requests);
        var missingFolder = AbsoluteDirectory.FromPath(Path.Combine(_installation.Root, "missing"));
        // A hosts file that doesn't exist gives an empty list, not an error.
        Assert.Empty(await new HostsProvider(new HostsFileConfig(missingFolder)).GetHosts());
    }

    [Fact]
    public void TheChannelFileNameCarriesTheBrandAndTheSuffix()
    {
        // "EDA.SyncClientUpdater" yields the brand short name "eda"; the plain name yields none.
        var brand = new BrandingProvider().GetBranding("EDA.SyncClientUpdater").GetValueOrThrow();
        var branded = Channel.GetBaseChannel(AppIdentifier.Default_Updater).WithSuffix(Suffix.From("beta")).WithBrandShortName(brand);

        // The brand goes after the app name and the suffix before ".json". The base name has
        // neither.
        Assert.Equal("updater-eda-releases-v1.win_x64-beta.json", branded.ToChannelMetadataFileName());
        Assert.Equal("updater-releases-v1.win_x64.json", Channel.GetBaseChannel(AppIdentifier.Default_Updater).ToChannelMetadataFileName());
        // The order of WithSuffix and WithBrandShortName doesn't matter, but the brand is part of
        // equality.
        Assert.Equal(branded, Channel.GetBaseChannel(AppIdentifier.Default_Updater).WithBrandShortName(brand).WithSuffix(Suffix.From("beta")));
        Assert.NotEqual(branded, Channel.GetBaseChannel(AppIdentifier.Default_Updater).WithSuffix(Suffix.From("beta")));
        Assert.True(new BrandingProvider().GetBranding("SyncClientUpdater").HasNoValue);
    }

    [Fact]
    public async Task InvalidChannelMetadataFailsNamingEachError()
    {
        // The 64-character checksums only need to be well formed. Only the metadata is parsed; no
        // package is read.
        var release = new { packages = new[] { new { type = "full", fileName = "c.zip", checksum = new string('A', 64), sizeInBytes = 1 } },
            manifest = new[] { new { fileRelativePath = "a.exe", checksum = new string('A', 64), sizeInBytes = 1, runOnInstall = false } } };
        var channelFile = Path.Combine(_installation.FeedRoot, "channels", "client-releases-v1.win_x64.json");
        Directory.CreateDirectory(Path.GetDirectoryName(channelFile)!);
        // Each release after the first breaks one rule: a repeated version, only a delta package,
        // and two files run on install. All three errors must appear in one message.
        File.WriteAllText(channelFile, JsonSerializer.Serialize(new
        {
            releases = new object[]
            {
                new { version = "1.0.0.0", release.packages, release.manifest },
                new { version = "1.0.0.0", release.packages, release.manifest },
                new { version = "2.0.0.0", packages = new[] { release.packages[0] with { type = "delta" } }, release.manifest },
                new { version = "3.0.0.0", release.packages,
                    manifest = new[] { release.manifest[0] with { runOnInstall = true }, release.manifest[0] with { fileRelativePath = "b.exe", runOnInstall = true } } },
            }
        }, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase }));
        var keyDirectories = new KeyDirectories(AbsoluteDirectory.FromPath(_installation.ClientRoot));
        // The feed is called directly, with no updater run.
        var feed = new FileSystemFeed(AbsoluteDirectory.FromPath(_installation.FeedRoot), keyDirectories, new FileSystem.FileSystemFacade(new FileMoveJournalFactory()));

        var result = await feed.GetMetadataForChannel(Channel.GetBaseChannel(AppIdentifier.Default_Client));

        Assert.True(result.IsFailure);
        Assert.Contains("Version '1.0.0.0' already exists in this channel.", result.Error);
        Assert.Contains("full package does not exist in this release.", result.Error);
        Assert.Contains("More than one file flagged for run on install in the manifest.", result.Error);
    }
}
