/*
 * Wraps a string in a Vogen-generated value type that names an app, convertible through
 * System.Text.Json and a TypeConverter, with three named instances for updater, client and agent.
 * Validate guards creation: it rejects null, empty, and any character outside ASCII letters,
 * digits, '-' and '_'.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Vogen;
using StringComparer = System.StringComparer;
using Exception = System.Exception;
using JsonConverterAttribute = System.Text.Json.Serialization.JsonConverterAttribute;

#pragma warning disable CS8797
#pragma warning disable CS0282

namespace SyncClientUpdater.Feed;

[ValueObject<string>(conversions: Conversions.SystemTextJson | Conversions.TypeConverter)]
[Instance("Default_Updater", "updater")]
[Instance("Default_Client", "client")]
[Instance("Default_Agent", "agent")]
internal partial struct AppIdentifier
{
    const string CLIENT_APP = "client";
    const string CLIENT_UPDATER_APP = "updater";
    const string AGENT_APP = "agent";
    /// <summary>
    /// The pattern is anchored at both ends, so every character must match. A match that runs past
    /// two seconds throws RegexMatchTimeoutException.
    /// </summary>
    private static readonly Regex WebSafeCharactersSubsetRegex = new (@"^[0-9a-zA-Z-_]+$", RegexOptions.None, TimeSpan.FromSeconds(2));

    private static Validation Validate(string value)
    {

        if (value == null)
            return Validation.Invalid($"{NameOf<AppIdentifier>.Type} cannot be null.");
        
        if (value.Length == 0)
            return Validation.Invalid($"{NameOf<AppIdentifier>.Type} cannot be empty.");

        // For example, "sync-client_2" passes, while "client.exe" fails on the dot.
        if (!WebSafeCharactersSubsetRegex.IsMatch(value))
            return Validation.Invalid($"{NameOf<AppIdentifier>.Type} '{value}' contains invalid characters.");

        return Validation.Ok;
    }
}
