/*
 * Supplies a fresh, empty move journal each time Create is called.
 */
namespace SyncClientUpdater.FileSystem;

internal class FileMoveJournalFactory : IFileMoveJournalFactory
{
    public FileMoveJournal Create() => new();
}
