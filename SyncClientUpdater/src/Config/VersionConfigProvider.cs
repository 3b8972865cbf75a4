/*
 * Opens the version config file at the path taken from keyDirectories and deserializes it into
 * VersionConfig. It falls back to VersionConfig.Default when the file does not exist or when its
 * content cannot become a config.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using CSharpFunctionalExtensions;
using JetBrains.Annotations;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Serialization.Installation;

namespace SyncClientUpdater.Config;

[UsedImplicitly(ImplicitUseKindFlags.Access | ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
internal class VersionConfigProvider : IVersionConfigProvider
{
    [SuppressMessage("Trimming", "IL2026:Members annotated with \'RequiresUnreferencedCodeAttribute\' require dynamic access otherwise can break functionality when trimming application code", Justification = "<Pending>")]
    public VersionConfig FetchConfig(IKeyDirectories keyDirectories)
    {
        // The path is built before the try, so an exception thrown while building it is not caught
        // here.
        var versionConfigPath = keyDirectories.VersionConfigAbsolutePath();

        try
        {
            // The stream stays open until the whole chain below, including Value, has run.
            using var versionConfigFileStream = File.OpenRead(versionConfigPath);
            // Unreadable JSON, a null result or a failing From all fall back to the default
            // version instead of throwing, so Value below cannot throw.
            return Result.Try(
                    () => versionConfigFileStream.Deserialize<VersionConfigDto>() ??
                           throw new ArgumentException(
                               "Deserialization into VersionConfigDto resulted in null."))
                .Map(VersionConfig.From)
                .OnFailureCompensate(() => VersionConfig.Default).Value;
        }
        catch (FileNotFoundException)
        {
            // Only a missing file is caught here, so other IO errors, such as a missing directory
            // or denied access, propagate.
            return VersionConfig.Default;
        }
    }
}
