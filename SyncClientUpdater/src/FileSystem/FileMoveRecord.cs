/*
 * Records one file move with its source, its destination and the UTC time it ran, plus whether and
 * when it was later undone.
 */
namespace SyncClientUpdater.FileSystem;

using SyncClientUpdater.FilePathing;
using System;

internal class FileMoveRecord
{
    public FileMoveRecord(FilePath sourceFilePath, FilePath destinationFilePath)
    {
        SourceFilePath = sourceFilePath;
        DestinationFilePath = destinationFilePath;
        ExecutionTimestamp = DateTimeOffset.UtcNow;
    }

    public FilePath SourceFilePath { get; }
    public FilePath DestinationFilePath { get; }
    public DateTimeOffset ExecutionTimestamp { get; }
    public DateTimeOffset? RevertTimestamp { get; private set; }
    public bool IsReverted => RevertTimestamp.HasValue;

    /// <summary>
    /// Reverting is one-way: a second call throws, so the same move cannot be marked undone twice.
    /// </summary>
    public void MarkReverted()
    {
        if (IsReverted)
        {
            throw new InvalidOperationException("Cannot mark a command reverted when it has already been marked reverted.");
        }

        RevertTimestamp = DateTimeOffset.UtcNow;
    }
}
