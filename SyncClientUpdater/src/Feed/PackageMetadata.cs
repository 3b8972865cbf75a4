using System;
using CSharpFunctionalExtensions;

using SyncClientUpdater.Serialization.Feed;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.Feed;

/// <summary>
/// Models the package metadata file JSON to validate any downloaded
/// package data.
/// </summary>
internal class PackageMetadata
{
    public PackageMetadata(
        PackageType type,
        FileName fileName,
        Sha256Checksum checksum,
        FileSizeBytes sizeInBytes)
    {
        Type = type;
        FileName = fileName;
        Checksum = checksum;
        SizeInBytes = sizeInBytes;
    }

    public PackageType Type { get; }
    public FileName FileName { get; }
    public Sha256Checksum Checksum { get; }
    public FileSizeBytes SizeInBytes { get; }

    /// <summary>
    /// Create an instance from a DTO.
    /// </summary>
    /// <param name="dto">Deserialized JSON contents of the package metadata file</param>
    /// <returns>Result indicating success or failure and containing the instance if successful</returns>
    public static Result<PackageMetadata> FromDto(PackageMetadataDto dto)
    {
        // Returning a failure here keeps the field reads below from throwing on a null DTO.
        if (dto is null) {
            return Result.Failure<PackageMetadata>("PackageMetadataDto cannot be null.");
        }

        Result<PackageType> typeResult = Result.Try(() => PackageType.From(dto.Type));
        // An empty name gets its own message instead of whatever FileName.From would throw.
        Result<FileName> fileNameResult = string.IsNullOrEmpty(dto.FileName)
            ? Result.Failure<FileName>("File name cannot be null or empty.")
            : Result.Try(() => FileName.From(dto.FileName));
        Result<Sha256Checksum> checksumResult = Result.Try(() => Sha256Checksum.From(dto.Checksum));
        Result<FileSizeBytes> sizeInBytesResult = Result.Try(() => FileSizeBytes.From(dto.SizeInBytes));

        if (typeResult.IsSuccess && fileNameResult.IsSuccess && checksumResult.IsSuccess && sizeInBytesResult.IsSuccess) {
            // No Result.Try is needed, since this constructor only assigns and cannot throw.
            return new PackageMetadata(
                typeResult.Value,
                fileNameResult.Value,
                checksumResult.Value,
                sizeInBytesResult.Value);
        }

        // Gathers every failed field, one per line. For example, a bad type and a bad checksum
        // give a two-line error.
        Result combined = new Result[] { typeResult, fileNameResult, checksumResult, sizeInBytesResult }
            .Combine(Environment.NewLine);
        return Result.Failure<PackageMetadata>(combined.Error);
    }
}
