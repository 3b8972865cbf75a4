using Vogen;

namespace SyncClientUpdater.FileSystem;

/// <summary>
/// Names an entry of the override config, as it is spelled in overrideConfig.json.
/// </summary>
[ValueObject<string>]
[Instance("FileSystemFeedDirectory", "fileSystemFeedDirectory")]
internal partial struct OverrideKey
{
    private static Validation Validate(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return Validation.Invalid($"{NameOf<OverrideKey>.Type} cannot be null or empty.");

        return Validation.Ok;
    }
}
