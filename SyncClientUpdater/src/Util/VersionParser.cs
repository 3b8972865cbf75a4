/*
 * Parses a version string and rethrows Version.Parse failures with messages that quote the input.
 */
namespace SyncClientUpdater.Util;

/// <summary>
///     Parses a version string and rethrows parse failures with messages that include the input.
///     Source: https://referencesource.microsoft.com/#mscorlib/system/version.cs,903786b792f9d3ee
/// </summary>
internal static class VersionParser
{
    public static Version InformativeParse(string versionString)
    {
        // A null argument throws here, before the try, so the catches below never rewrap it.
        ArgumentNullException.ThrowIfNull(versionString);
        // The order of the catches matters. ArgumentOutOfRangeException derives from
        // ArgumentException, so it has to be caught first or the ArgumentException handler would
        // take it. Examples: "1.-1" is out of range, "1.a" is a format error, "1" has too few
        // components, and "1.2147483648" overflows.
        try
        {
            return Version.Parse(versionString);
        }
        catch (ArgumentOutOfRangeException)
        {
            throw new ArgumentOutOfRangeException(
                $"'{versionString}' contains at least one component that is less than zero.");
        }
        catch (FormatException)
        {
            throw new FormatException($"'{versionString}' contains at least one component that is not an integer.");
        }
        catch (ArgumentException)
        {
            throw new ArgumentException(
                $"'{versionString}' has fewer than two or more than four version components.");
        }
        catch (OverflowException)
        {
            throw new OverflowException(
                $"'{versionString}' has at least one component that represents a number that is greater than {int.MaxValue}.");
        }
    }
}
