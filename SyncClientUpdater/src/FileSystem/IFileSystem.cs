/*
 * A file-system wrapper over FilePath and AbsoluteDirectory that deletes, lists, moves and creates
 * files and directories.
 */
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem;

internal interface IFileSystem
{
    void Delete(FilePath filePath);
    void Delete(AbsoluteDirectory directory);
    void DeleteIfExists(AbsoluteDirectory directory);
    IEnumerable<FilePath> ListFiles(AbsoluteDirectory directory);
    void Move(AbsoluteDirectory sourceDirectory, AbsoluteDirectory destinationDirectory);
    void Move(FilePath sourceFilePath, FilePath destinationFilePath);
    void CreateIfNotExists(AbsoluteDirectory absoluteDirectory);
    /// <summary>
    /// This call and CheckPointFileMoves take no arguments, so the implementation must track the
    /// file moves they act on.
    /// </summary>
    void RevertAllFileMoves();
    void CheckPointFileMoves();
}
