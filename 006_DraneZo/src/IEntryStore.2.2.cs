/*
 * Store of gdo entries keyed by int. It is loaded from a workbook view, committed, and tracks
 * dirty and read-only state.
 */
using System.Collections.Generic;

internal interface IEntryStore
{
    bool IsDirty();
    void Load(IWorkbookView view, bool refresh);
    void Commit();
    Dictionary<int, gdo> GetEntries();
    bool IsReadOnly();
    void SetReadOnly(bool value);
}
