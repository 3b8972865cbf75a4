/*
 * Loads the override config from a file once, on the first FetchConfig call, and caches the
 * result. A missing file or folder, a body that fails to deserialize, or a null result gives
 * OverrideConfig.Null.
 */
using System;
using System.IO;
using System.Text.Json;
using CSharpFunctionalExtensions;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Serialization.Installation;

namespace SyncClientUpdater.Config;

internal class OverrideConfigProvider : IOverrideConfigProvider
{
    private readonly Lazy<OverrideConfig> _config;

    public OverrideConfigProvider(IApplicationRootKeyDirectories applicationRootKeyDirectories)
    {
        // Lazy's default mode caches an exception that escapes this factory and rethrows it on
        // every later call. One example is an exception from File.OpenRead other than a missing
        // file or folder.
        _config = new Lazy<OverrideConfig>(() =>
        {
            var configPath = applicationRootKeyDirectories.OverrideConfigAbsolutePath();

            try
            {
                using var overrideConfigFileStream = File.OpenRead(configPath);

                // Result.Try turns a throw or a null result into a failure. OnFailureCompensate
                // swaps that failure for OverrideConfig.Null before .Value unwraps it.
                return Result.Try(()=> overrideConfigFileStream.Deserialize<OverrideConfigDto>()
                        ?? throw new ArgumentException("Deserialization into OverrideConfigDto resulted in null."))
                    .Map(OverrideConfig.From)
                    .OnFailureCompensate(() => OverrideConfig.Null).Value;
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                return OverrideConfig.Null;
            }
        });
    }

    public OverrideConfig FetchConfig() => _config.Value;
}
