using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.Assets;

/// <summary>
/// One file of an asset collection, located relative to the collection's base directory.
/// </summary>
internal class Asset(RelativeDirectory relativeDirectory, FileName fileName, bool runOnInstall, Sha256Checksum checksum, FileSizeBytes sizeInBytes)
{
    public RelativeDirectory RelativeDirectory { get; } = relativeDirectory;
    public FileName FileName { get; } = fileName;
    public bool RunOnInstall { get; } = runOnInstall;
    public Sha256Checksum Checksum { get; } = checksum;
    public FileSizeBytes SizeInBytes { get; } = sizeInBytes;
}
