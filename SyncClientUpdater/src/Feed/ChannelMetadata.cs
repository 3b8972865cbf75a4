/*
 * Turns a deserialized channel feed into a non-empty set of releases and answers version lookups
 * on it. FromDto maps each ReleaseDto through Release.FromDto and rejects repeated versions,
 * returning one failure that joins every error with newlines. Otherwise it builds the channel from
 * the successful values. The constructor's non-empty rule is what GetLatestRelease depends on.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.Serialization.Feed;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Feed;

internal class ChannelMetadata
{
    public ChannelMetadata(IEnumerable<Release> releases)
    {
        if (!releases.Any())
        {
            throw new ArgumentException("Cannot be empty.", nameof(releases));
        }

        Releases = releases;
    }

    public IEnumerable<Release> Releases { get; }

    public static Result<ChannelMetadata> FromDto(ChannelMetadataDto dto)
    {
        if (dto == null)
        {
            return Result.Failure<ChannelMetadata>("ChannelMetadataDto cannot be null.");
        }

        var mappedResults = MapReleases(dto.Releases);

        // MapReleases is a lazy iterator, so All, Select and Combine each rerun the mapping with a
        // fresh seenVersions set.
        if (mappedResults.All(mappingResult => mappingResult.IsSuccess))
        {
            return new ChannelMetadata(mappedResults.Select(mappingResult => mappingResult.Value));
        }

        var error = mappedResults.Combine(Environment.NewLine);
        return Result.Failure<ChannelMetadata>(error.Error);
    }

    public Maybe<Release> GetReleaseByVersion(Version version)
    {
        // SingleOrDefault throws on two matches; channels built by FromDto cannot hold a repeated
        // version.
        return Releases.SingleOrDefault(release => release.Version == version).AsMaybe();
    }

    public Release GetLatestRelease()
    {
        // The constructor rejects empty input, so First has an element to return.
        return Releases.OrderByDescending(r => r.Version).First();
    }

    private static IEnumerable<Result<Release>> MapReleases(IEnumerable<ReleaseDto>? dtos)
    {
        if (dtos == null || !dtos.Any())
        {
            yield return Result.Failure<Release>("Releases collection cannot be null or empty.");
            yield break;
        }

        HashSet<Version> seenVersions = [];

        foreach (var result in dtos.Map(Release.FromDto))
        {
            yield return result.Bind(release =>
            {
                // Add returns false on a repeat: for two 1.2.0 entries, the first succeeds and the
                // second fails.
                if (!seenVersions.Add(release.Version))
                {
                    return Result.Failure<Release>($"Version '{release.Version}' already exists in this channel.");
                }

                return release;
            });
        }
    }
}
