/*
 * Turns a deserialized release description into a Release holding its version, package metadata
 * and file manifest. FromDto maps every part into Result values and runs checks across items. It
 * then either builds a Release or returns one failure whose message joins every error found with
 * newlines. The constructor enforces the package rules and a non-empty manifest again, this time
 * by throwing exceptions.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.Serialization.Feed;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Feed;

class Release
{
    /// <summary>
    /// Throws ArgumentException instead of returning a Result. FromDto checks the same package
    /// rules before calling here.
    /// </summary>
    public Release(Version version, IReadOnlyCollection<PackageMetadata> packages, IReadOnlyCollection<ManifestLine> manifest)
    {
        Version = version;

        if (packages.Count == 0)
            throw new ArgumentException("Package collection cannot be empty.", nameof(packages));

        if (!packages.Any(packageMetadata => packageMetadata.Type == PackageType.Full))
            throw new ArgumentException("Package collection must contain a full package.", nameof(packages));

        // Grouping by type catches duplicates: two Full packages form one group with a count of 2,
        // which throws.
        foreach (var packageTypeGroup in packages.GroupBy(packageMetadata => packageMetadata.Type))
        {
            if (packageTypeGroup.Count() > 1)
            {
                throw new ArgumentException("Package collection must only contain maximum of one package of each type.",
                                            nameof(packages));
            }
        }

        Packages = packages;

        if (manifest.Count == 0)
            throw new ArgumentException("Manifest collection cannot be empty.", nameof(manifest));

        Manifest = manifest;
    }

    public Version Version { get; }
    public IReadOnlyCollection<PackageMetadata> Packages { get; }
    public IReadOnlyCollection<ManifestLine> Manifest { get; }

    /// <summary>
    /// Single finds exactly one match because the constructor requires one Full package and rejects
    /// duplicate types.
    /// </summary>
    public PackageMetadata FullPackageMetadata => Packages.Single(p => p.Type == PackageType.Full);

    public static Result<Release> FromDto(ReleaseDto dto)
    {
        if (dto == null)
            return Result.Failure<Release>("ReleaseDto cannot be null.");

        // Every part is mapped and validated even when an earlier part fails, so the caller sees
        // all problems at once rather than only the first.
        var versionParseResult = Result.Try(() => VersionParser.InformativeParse(dto.Version), ExceptionFormatter.IncludeTrace);
        // ToList fixes the package results after one pass of MapPackages, so its duplicate-type
        // checks run only once.
        var packageMappingResults = MapPackages(dto.Packages).ToList();
        // Left lazy, so each later enumeration runs MapManifest again with a fresh set of seen
        // paths.
        var manifestMappingResults = MapManifest(dto.Manifest);
        var fullPackageValidationResult = ValidateFullPackagePresent(packageMappingResults);
        var runOnInstallValidationResult = ValidateZeroOrOneRunOnInstall(manifestMappingResults);


        if (versionParseResult.IsSuccess
         && packageMappingResults.All(pmr => pmr.IsSuccess)
         && manifestMappingResults.All(mmr => mmr.IsSuccess)
         && fullPackageValidationResult.IsSuccess
         && runOnInstallValidationResult.IsSuccess)
        {
            return new Release(versionParseResult.Value,
                               packageMappingResults.Select(pmr => pmr.Value).ToList(),
                               manifestMappingResults.Select(mmr => mmr.Value).ToList());
        }

        // Combining successful results adds no text, so Error holds only the failed parts'
        // messages. For example, a bad version plus a missing Full package gives two lines.
        return Result.Failure<Release>(new Result[]
                                       {
                                           versionParseResult,
                                           packageMappingResults.Combine(Environment.NewLine),
                                           manifestMappingResults.Combine(Environment.NewLine),
                                           fullPackageValidationResult,
                                           runOnInstallValidationResult
                                       }.Combine(Environment.NewLine).Error);
    }


    /// <summary>
    /// Counts only packages that mapped successfully, so a Full package whose own mapping failed
    /// does not satisfy this check.
    /// </summary>
    static Result ValidateFullPackagePresent(IEnumerable<Result<PackageMetadata>> mappingResults)
    {
        foreach (var packageResult in mappingResults)
        {
            if (packageResult.IsSuccess && packageResult.Value.Type == PackageType.Full)
            {
                return Result.Success();
            }
        }

        return Result.Failure($"{PackageType.Full} package does not exist in this release.");
    }

    static Result ValidateZeroOrOneRunOnInstall(IEnumerable<Result<ManifestLine>> manifest)
    {
        // Failed lines are skipped, so a line that failed to map cannot trigger this error. Having
        // no flagged file is allowed.
        if (manifest.Count(manifestLineResult => manifestLineResult is { IsSuccess: true, Value.RunOnInstall: true }) > 1)
            return Result.Failure("More than one file flagged for run on install in the manifest.");

        return Result.Success();
    }

    static IEnumerable<Result<PackageMetadata>> MapPackages(IEnumerable<PackageMetadataDto>? dtos)
    {
        // An absent or empty list yields one failure and stops. Returning no results instead would
        // make the All check in FromDto pass.
        if (dtos is null || !dtos.Any())
        {
            yield return Result.Failure<PackageMetadata>("Packages collection cannot be null or empty.");
            yield break;
        }

        var seenPackageTypes = new HashSet<PackageType>();

        // The first package of each type passes, and a later one of the same type becomes a
        // failure naming that type. Packages that failed their own mapping never reach the set.
        foreach (var mappingResult in dtos.Map(PackageMetadata.FromDto))
        {
            yield return mappingResult.Bind(metadata => seenPackageTypes.Add(metadata.Type)
                                                      ? metadata
                                                      : Result.Failure<PackageMetadata>($"Package type '{metadata.Type}' already exists in this release."));
        }
    }

    static IEnumerable<Result<ManifestLine>> MapManifest(IEnumerable<ManifestLineDto>? dtos)
    {
        if (dtos is null || !dtos.Any())
        {
            yield return Result.Failure<ManifestLine>("Manifest collection cannot be null or empty.");
            yield break;
        }

        // Paths are anchored at the application's base directory, so duplicates are judged on the
        // full path. The same file name under two different relative directories is therefore
        // allowed.
        var relativeFrom = FilePathing.AbsoluteDirectory.FromPath(AppContext.BaseDirectory);
        var seenFilePaths = new HashSet<FilePathing.FilePath>();

        foreach (var mappingResult in dtos.Map(ManifestLine.FromDto))
        {
            yield return mappingResult.Bind(manifestLine =>
            {
                var manifestFilePath = relativeFrom + manifestLine.RelativeDirectory + manifestLine.FileName;

                if (seenFilePaths.Add(manifestFilePath))
                    return manifestLine;

                return Result.Failure<ManifestLine>($"File '{manifestLine.FileName}' already exists in this manifest.");
            });
        }
    }
}
