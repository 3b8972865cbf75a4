/*
 * Builds a throwaway installation on disk for the tests and wires the program's service container
 * to it. AddRelease writes zip packages and channel JSON into a folder feed, and rewrites each
 * channel file with every release added to it so far. BuildServices takes the program's own
 * registrations and replaces the key-directory and hosts registrations so that they point under
 * the temp root. Update runs the orchestrator in a fresh container that is disposed after each
 * run. FeedHandler serves the same feed folders over fake HTTP and answers the canary suffix
 * query.
 */
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using SyncClientUpdater.Canary;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Util;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyncClientUpdater.Tests;

/// <summary>
/// A client folder with the updater's folder inside it, and a feed folder beside them, all under
/// one temp folder.
/// </summary>
internal sealed class TestInstallation : IDisposable
{
    /// <summary>
    /// The options use camel-case property names for the JSON the feed and config files are written
    /// in.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
    private readonly Dictionary<string, List<object>> _releases = new();

    /// <summary>
    /// Creating UpdaterRoot also creates ClientRoot, since the updater folder sits inside it. Root
    /// already exists here because property initializers run before the constructor body.
    /// </summary>
    public TestInstallation()
    {
        Directory.CreateDirectory(UpdaterRoot);
        Directory.CreateDirectory(FeedRoot);
    }

    public string Root { get; } = Directory.CreateTempSubdirectory("sync-client-updater-").FullName;
    public string ClientRoot => Path.Combine(Root, "client");
    public string UpdaterRoot => Path.Combine(ClientRoot, "updater");
    public string FeedRoot => Path.Combine(Root, "feed");

    public void WriteOverrideConfig(object overrideConfig) =>
        WriteJson(Path.Combine(UpdaterRoot, "config", "overrideConfig.json"), overrideConfig);

    /// <summary>
    /// The installationRoot's config/version.json must exist and hold a string "installedVersion",
    /// or this throws.
    /// </summary>
    public string ReadInstalledVersion(string installationRoot) =>
        JsonDocument.Parse(File.ReadAllText(Path.Combine(installationRoot, "config", "version.json")))
            .RootElement.GetProperty("installedVersion").GetString()!;

    /// <summary>
    /// Zips the files into feed/packages and adds the release to the app's channel file. The file
    /// named runOnInstall is made executable and flagged to run on install.
    /// </summary>
    public void AddRelease(string app, string version, Dictionary<string, string> files, string? runOnInstall = null,
        string channelFileName = "", string? checksumOverride = null)
    {
        var packageFileName = $"{app}-{version}.zip";
        var packagePath = Path.Combine(FeedRoot, "packages", packageFileName);
        Directory.CreateDirectory(Path.GetDirectoryName(packagePath)!);
        // ZipArchiveMode.Create refuses an existing file, so the package is deleted first to let
        // the same version be added again.
        File.Delete(packagePath);
        using (var zip = ZipFile.Open(packagePath, ZipArchiveMode.Create))
        {
            foreach (var (relativePath, content) in files)
            {
                var entry = zip.CreateEntry(relativePath);
                // The high 16 bits of a zip entry's external attributes carry the Unix mode. The
                // run-on-install file gets 0755 and every other file gets 0644.
                entry.ExternalAttributes = (relativePath == runOnInstall ? 0b111_101_101 : 0b110_100_100) << 16;
                using var writer = new StreamWriter(entry.Open());
                writer.Write(content);
            }
        }

        // The manifest checksums hash the UTF-8 text, which matches the bytes stored in the entry
        // because StreamWriter writes UTF-8 without a BOM by default.
        var manifest = files.Select(file => new
        {
            fileRelativePath = file.Key,
            checksum = HashUtils.GetSHA256HexString(Encoding.UTF8.GetBytes(file.Value)),
            sizeInBytes = Encoding.UTF8.GetByteCount(file.Value),
            runOnInstall = file.Key == runOnInstall
        });
        // The package checksum hashes the finished zip unless checksumOverride replaces it, which
        // lets a test publish a checksum that differs from the computed one.
        var package = new
        {
            type = "full",
            fileName = packageFileName,
            checksum = checksumOverride ?? HashUtils.HashWithSha256(new FileInfo(packagePath)),
            sizeInBytes = new FileInfo(packagePath).Length
        };

        // An empty name selects the app's default win_x64 channel file. A custom name lets a
        // release go to another channel.
        channelFileName = channelFileName == "" ? $"{app}-releases-v1.win_x64.json" : channelFileName;
        if (!_releases.TryGetValue(channelFileName, out var releases))
            _releases[channelFileName] = releases = [];
        // Releases stay in the order they were added, and the whole channel file is rewritten each
        // time.
        releases.Add(new { version, packages = new[] { package }, manifest });
        WriteJson(Path.Combine(FeedRoot, "channels", channelFileName), new { releases });
    }

    /// <summary>
    /// The container as the program builds it, with the paths it fixes under the program's own
    /// folder moved here, and HTTP answered by the handler when one is given.
    /// </summary>
    public ServiceProvider BuildServices(HttpMessageHandler? handler = null)
    {
        // The later singleton registrations override the program's own ones for single-service
        // resolution, which moves the key directories and hosts file under the temp folders.
        var services = new ServiceCollection().RegisterServices();
        services.AddSingleton<IApplicationRootKeyDirectories>(new TestRootKeyDirectories(AbsoluteDirectory.FromPath(UpdaterRoot)));
        services.AddSingleton<IHostsProvider>(new HostsProvider(new HostsFileConfig(AbsoluteDirectory.FromPath(ClientRoot))));
        // Without a handler, HttpClients use the real primary handler.
        if (handler is not null)
            services.ConfigureHttpClientDefaults(builder => builder.ConfigurePrimaryHttpMessageHandler(() => handler));
        return services.BuildServiceProvider();
    }

    public Task UpdateClient(HttpMessageHandler? handler = null) =>
        Update([new UpdateCandidate(AbsoluteDirectory.FromPath(ClientRoot), AppIdentifier.Default_Client)], handler);

    public async Task Update(IEnumerable<UpdateCandidate> updateCandidates, HttpMessageHandler? handler = null)
    {
        // The container is disposed after the run, so every Update call starts from fresh
        // singletons.
        await using var services = BuildServices(handler);
        await services.GetRequiredService<UpdateOrchestrator>().Run(updateCandidates);
    }

    /// <summary>
    /// Deletes the whole temp tree, including the client, updater and feed folders.
    /// </summary>
    public void Dispose() => Directory.Delete(Root, true);

    private static void WriteJson(string path, object value)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, JsonSerializer.Serialize(value, JsonOptions));
    }

    /// <summary>
    /// The updater's key directories are rooted at UpdaterRoot instead of the executable's real
    /// folder.
    /// </summary>
    private sealed class TestRootKeyDirectories(AbsoluteDirectory root) : KeyDirectories(root), IApplicationRootKeyDirectories;
}

/// <summary>
/// Answers GETs from the feed folder given for the request's host and the canary query with the
/// given status and suffix, and keeps every request it was sent.
/// </summary>
internal sealed class FeedHandler(Dictionary<string, string> feedFolderByHost) : HttpMessageHandler
{
    /// <summary>
    /// Each request is stored with its body read out as a string at send time, so tests can inspect
    /// what was posted.
    /// </summary>
    public List<(HttpRequestMessage Request, string Body)> Requests { get; } = [];
    public HttpStatusCode CanaryStatus { get; set; } = HttpStatusCode.OK;
    public string CanarySuffix { get; set; } = "";

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // A request without content is recorded with an empty body.
        var body = request.Content is null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request, body));
        var uri = request.RequestUri!;
        // Only a POST to this path gets the canary answer. A GET to the same path falls through to
        // the file lookup.
        if (request.Method == HttpMethod.Post && uri.AbsolutePath == "/channel-suffix-query")
            return new HttpResponseMessage(CanaryStatus) { Content = new StringContent(JsonSerializer.Serialize(new { suffix = CanarySuffix })) };

        // An unknown host gives an empty path, which File.Exists rejects, so the request gets a
        // 404 like any missing feed file.
        var path = feedFolderByHost.TryGetValue(uri.Host, out var feedFolder) ? Path.Combine(feedFolder, uri.AbsolutePath.TrimStart('/')) : "";
        return File.Exists(path)
            ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(await File.ReadAllBytesAsync(path, cancellationToken)) }
            : new HttpResponseMessage(HttpStatusCode.NotFound);
    }
}
