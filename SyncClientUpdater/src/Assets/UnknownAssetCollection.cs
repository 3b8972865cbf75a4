using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;

namespace SyncClientUpdater.Assets;

/// <summary>
/// The assets of an initial or invalid installation: any of the manifest's files may be missing,
/// so soft delete renames only those that are there.
/// </summary>
internal class UnknownAssetCollection(AbsoluteDirectory baseDirectory, IReadOnlyCollection<ManifestLine> manifest, IFileSystem fileSystem)
    : AssetCollection(baseDirectory, manifest, fileSystem)
{
    protected override void Rename(FilePath oldFilePath, FilePath newFilePath)
    {
        if (File.Exists(oldFilePath))
        {
            base.Rename(oldFilePath, newFilePath);
        }
    }
}
