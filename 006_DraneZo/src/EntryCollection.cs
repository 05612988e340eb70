/*
 * Holds a list of ModelEntry items. GetEntries returns that same list, so callers edit it
 * directly.
 */
using System.Collections.Generic;

/// <summary>
/// Список записей модели.
/// </summary>
internal sealed class EntryCollection
{
    private List<ModelEntry> entries = new List<ModelEntry>();

    public EntryCollection()
    {
    }

    public List<ModelEntry> GetEntries()
    {
        return entries;
    }
}
