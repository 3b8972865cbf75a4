using Vogen;

namespace SyncClientUpdater.Feed;

[ValueObject<string>(conversions: Conversions.SystemTextJson | Conversions.TypeConverter)]
[Instance("Full", "full")]
internal partial struct PackageType
{
    /// <summary>
    /// Only blank values are rejected. Any other string, such as "delta", passes here.
    /// </summary>
    private static Validation Validate(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return Validation.Invalid($"{NameOf<PackageType>.Type} cannot be null or empty.");

        return Validation.Ok;
    }
}
