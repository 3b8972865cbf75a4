/*
 * Wraps file and directory operations with debug logging, and journals each single-file move so
 * that a batch of moves can be undone. RevertAllFileMoves moves each unreverted file back, newest
 * first. CheckPointFileMoves starts a new journal, so moves made before it can no longer be
 * reverted. Directory moves and deletions are not journaled.
 */
namespace SyncClientUpdater.FileSystem;

using Microsoft.Extensions.DependencyInjection;
using SyncClientUpdater.FilePathing;
using System.Collections.Generic;
using System.IO;

using NLog;

using OpenTelemetry.Trace;

#pragma warning disable S103, S125, S104, S105, CA1860, CA1873
internal class FileSystemFacade : IFileSystem
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private IFileMoveJournalFactory FileMoveJournalFactory { get; }
    /// <summary>
    /// This journal is replaced at each checkpoint rather than cleared.
    /// </summary>
    private FileMoveJournal FileMoveJournal { get; set; }

    public FileSystemFacade(IFileMoveJournalFactory fileMoveJournalFactory)
    {
        FileMoveJournalFactory = fileMoveJournalFactory;
        FileMoveJournal = fileMoveJournalFactory.Create();
    }

    public void Move(FilePath sourceFilePath, FilePath destinationFilePath)
    {
        MoveFile(sourceFilePath, destinationFilePath);
        // The record is added only after MoveFile returns, so a move that throws leaves nothing to
        // revert.
        FileMoveJournal.Add(new FileMoveRecord(sourceFilePath, destinationFilePath));
    }

    public void Move(AbsoluteDirectory sourceDirectory, AbsoluteDirectory destinationDirectory)
    {
        Logger.Debug("Attempting to move directory from '{SourceDirectory}' to '{DestinationDirectory}'.", sourceDirectory, destinationDirectory);
        Directory.Move(sourceDirectory, destinationDirectory);
    }

    public void Delete(FilePath filePath)
    {
        Logger.Debug("Attempting to delete file '{FilePath}'.", filePath);
        File.Delete(filePath);
    }

    public void Delete(AbsoluteDirectory directory)
    {
        Logger.Debug("Attempting to delete directory '{Directory}'.", directory);
        // Passing true removes the directory together with all of its files and subdirectories.
        Directory.Delete(directory, true);
    }

    public void DeleteIfExists(AbsoluteDirectory directory)
    {
        if (Directory.Exists(directory))
        {
            Delete(directory);
        }
    }

    public IEnumerable<FilePath> ListFiles(AbsoluteDirectory directory)
    {
        foreach (var path in Directory.EnumerateFiles(directory, "*", SearchOption.TopDirectoryOnly))
        {
            yield return FilePath.From(path);
        }
    }

    public void CreateIfNotExists(AbsoluteDirectory absoluteDirectory)
    {
        // CreateDirectory does nothing when the directory already exists, so no existence check is
        // needed.
        Directory.CreateDirectory(absoluteDirectory);
    }

    private static void MoveFile(FilePath sourcePath, FilePath destinationPath)
    {
        // Both checks run before File.Move, so a missing source or an occupied destination fails
        // with an exception and no file is overwritten.
        if (!File.Exists(sourcePath))
        {
            throw new FileNotFoundException(sourcePath);
        }

        if (File.Exists(destinationPath))
        {
            throw new IOException($"Destination file '{destinationPath}' already exists.");
        }

        Logger.Debug("Attempting to move file from '{SourcePath}' to '{DestinationPath}'.", sourcePath, destinationPath);
        File.Move(sourcePath, destinationPath);
    }


    public void RevertAllFileMoves()
    {
        // If moving a file back throws, the loop stops and the records already undone stay marked.
        // The remaining records keep IsReverted false, so they are retried on the next call. For
        // example, moves A then B are undone as B then A.
        foreach (var record in this.FileMoveJournal.GetRevertSequence())
        {
            var sourceFilePath = record.DestinationFilePath;
            var destinationFilePath = record.SourceFilePath;
            MoveFile(sourcePath: sourceFilePath, destinationPath: destinationFilePath);
            record.MarkReverted();
        }
    }

    public void CheckPointFileMoves()
    {
        FileMoveJournal = FileMoveJournalFactory.Create();
    }
}
