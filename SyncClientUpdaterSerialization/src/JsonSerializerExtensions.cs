/*
 * Wraps System.Text.Json in extension methods for strings, streams and objects. Each method passes
 * on the caller's options when given, and otherwise falls back to shared defaults: camelCase
 * names, case-insensitive reading, and null properties left out on write.
 */
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace SyncClientUpdater.Serialization
{
    public static class JsonSerializerExtensions
    {
        /// <summary>
        /// Used whenever options is null. Explicit JsonPropertyName attributes still win over the
        /// camelCase policy, and case-insensitive matching lets both "Suffix" and "suffix" bind.
        /// </summary>
        private static JsonSerializerOptions DefaultOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
        };

        /// <summary>
        /// A JSON literal null yields default(T), so callers with reference-typed results need null
        /// checks.
        /// </summary>
        public static T Deserialize<T>(this string value, JsonSerializerOptions options = null)
        {
            return JsonSerializer.Deserialize<T>(value, options ?? DefaultOptions);
        }

        public static T Deserialize<T>(this Stream stream, JsonSerializerOptions options = null)
        {
            return JsonSerializer.Deserialize<T>(stream, options ?? DefaultOptions);
        }

        /// <summary>
        /// The stream is read but left open, so the caller still owns and disposes it.
        /// </summary>
        public static ValueTask<T> DeserializeAsync<T>(this Stream stream, JsonSerializerOptions options = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return JsonSerializer.DeserializeAsync<T>(stream, options ?? DefaultOptions, cancellationToken);
        }

        public static Task SerializeAsync<T>(this Stream stream, T value, JsonSerializerOptions options = null, CancellationToken cancellationToken = default)
        {
            return JsonSerializer.SerializeAsync<T>(stream, value, options ?? DefaultOptions, cancellationToken);
        }

        public static string Serialize<T>(this T value, JsonSerializerOptions options = null)
        {
            return JsonSerializer.Serialize<T>(value, options ?? DefaultOptions);
        }
    }
}
