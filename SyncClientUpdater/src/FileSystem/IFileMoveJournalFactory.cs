/*
 * Creates a new FileMoveJournal and takes no arguments.
 */
namespace SyncClientUpdater.FileSystem;

internal interface IFileMoveJournalFactory
{
    FileMoveJournal Create();
}
