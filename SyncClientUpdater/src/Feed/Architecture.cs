/*
 * Wraps an architecture string in a Vogen value type with JSON and TypeConverter conversions.
 * Input is lower-cased and trimmed before validation, and validation rejects only empty text.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Vogen;
using JsonConverterAttribute = System.Text.Json.Serialization.JsonConverterAttribute;
using StringComparer = System.StringComparer;
using Exception = System.Exception;

#pragma warning disable CS8797
#pragma warning disable CS0282

namespace SyncClientUpdater.Feed;

[ValueObject<string>(conversions: Conversions.SystemTextJson | Conversions.TypeConverter)]
internal partial struct Architecture
{
    private static Validation Validate(string value)
    {
        if (value.Length == 0)
            return Validation.Invalid($"{NameOf<Architecture>.Type} cannot be empty.");

        return Validation.Ok;
    }

    /// <summary>
    /// Null becomes empty, so Validate rejects it without its own null check. " X64 " becomes
    /// "x64", and whitespace-only input becomes empty.
    /// </summary>
    private static string NormalizeInput(string input) => input?.ToLowerInvariant().Trim() ?? string.Empty;
}
