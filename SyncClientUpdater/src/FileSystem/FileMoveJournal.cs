/*
 * Keeps file move records in the order they were added, and returns those not yet reverted newest
 * first, so moves can be undone in the opposite order they were made.
 */
namespace SyncClientUpdater.FileSystem;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal class FileMoveJournal : IEnumerable<FileMoveRecord>
{
    private readonly IList<FileMoveRecord> _records = new List<FileMoveRecord>();

    public void Add(FileMoveRecord record)
    {
        this._records.Add(record);
    }

    public bool Remove(FileMoveRecord record)
    {
        return this._records.Remove(record);
    }

    public IEnumerator<FileMoveRecord> GetEnumerator()
    {
        return this._records.GetEnumerator();
    }

    public IEnumerable<FileMoveRecord> GetRevertSequence()
    {
        // Reverse is the LINQ extension on the IList field, so the stored order is left unchanged,
        // and ToList returns a snapshot.
        return this._records.Reverse().Where(record => !record.IsReverted).ToList();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
