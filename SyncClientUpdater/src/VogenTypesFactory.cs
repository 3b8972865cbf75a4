/*
 * Supplies System.Text.Json converters for the project's Vogen value types through one converter
 * factory. The serializer asks CanConvert for each type it meets and then calls CreateConverter
 * only for types that answered true. The lookup table is therefore the complete list of value
 * types this factory handles, and a new value type needs its own entry there to be serialized
 * through it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.TaskScheduling;
using Vogen;

// The hand-written factory below replaces the one Vogen would generate under the same name.
[assembly: VogenDefaults(systemTextJsonConverterFactoryGeneration: SystemTextJsonConverterFactoryGeneration.Omit)]

namespace SyncClientUpdater;

public class VogenTypesFactory : JsonConverterFactory
{
    /// <summary>
    /// Each converter is wrapped in Lazy, so it is built on first use and the same instance is
    /// returned afterwards. A type missing from this table is not handled by the factory.
    /// </summary>
    private static readonly Dictionary<Type, Lazy<JsonConverter>> _lookup = new()
    {
        [typeof(AppIdentifier)] = new(() => new AppIdentifier.AppIdentifierSystemTextJsonConverter()),
        [typeof(Architecture)] = new(() => new Architecture.ArchitectureSystemTextJsonConverter()),
        [typeof(BrandShortName)] = new(() => new BrandShortName.BrandShortNameSystemTextJsonConverter()),
        [typeof(FileSizeBytes)] = new(() => new FileSizeBytes.FileSizeBytesSystemTextJsonConverter()),
        [typeof(PackageType)] = new(() => new PackageType.PackageTypeSystemTextJsonConverter()),
        [typeof(Sha256Checksum)] = new(() => new Sha256Checksum.Sha256ChecksumSystemTextJsonConverter()),
        [typeof(Suffix)] = new(() => new Suffix.SuffixSystemTextJsonConverter()),
        [typeof(FileName)] = new(() => new FileName.FileNameSystemTextJsonConverter()),
        [typeof(SeedMinute)] = new(() => new SeedMinute.SeedMinuteSystemTextJsonConverter()),
        [typeof(SeedSecond)] = new(() => new SeedSecond.SeedSecondSystemTextJsonConverter())
    };

    public override bool CanConvert(Type typeToConvert)
    {
        // Only exact types in the table match. Subtypes and nullable wrappers of these types are
        // not matched.
        return _lookup.ContainsKey(typeToConvert);
    }

    public override JsonConverter CreateConverter(
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // Because the serializer calls CanConvert first, the indexer is only reached with a key
        // that is in the table.
        return _lookup[typeToConvert].Value;
    }
}
