using System.Text.Json;
using CSharpFunctionalExtensions;
using SyncClientUpdater.Config;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Serialization;

namespace SyncClientUpdater.Extensions;

internal static class OverrideConfigProviderExtensions
{
    /// <summary>
    /// The override config's value for the key, looked up by its name in overrideConfig.json; an
    /// unset or non-text entry gives None.
    /// </summary>
    public static Maybe<string> GetAppropriateValue(this IOverrideConfigProvider overrideConfigProvider, OverrideKey overrideKey)
    {
        using var document = JsonDocument.Parse(overrideConfigProvider.FetchConfig().ToDto().Serialize());

        return document.RootElement.TryGetProperty(overrideKey.Value, out var element) && element.ValueKind == JsonValueKind.String
            ? Maybe.From(element.GetString()!)
            : Maybe<string>.None;
    }
}
