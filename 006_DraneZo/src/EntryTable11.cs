/*
 * Reads a table of key/value entries from a stream. Each entry takes two values, each read through
 * a fresh text reader: the first is cast to a key, the second to a value. Reading continues until
 * the stream reports its end, and the entries are then copied into an array that Entries returns
 * as is.
 */
using System.Collections.Generic;

internal sealed class EntryTable11 : Pair6
{
    private TableEntry[] entries;

    public TableEntry[] Entries()
    {
        return entries;
    }

    public void SetEntries(TableEntry[] value)
    {
        entries = value;
    }

    public static EntryTable11 ParseTable(ReaderStream a)
    {
        EntryTable11 table = new EntryTable11();
        List<TableEntry> list = new List<TableEntry>();
        while (!a.IsAtEnd())
        {
            // A stream that is already at its end yields an empty array.
            TableEntry item = default(TableEntry);
            item.SetKey((EntryKey)a.CreateTextReader().ReadValue());
            item.SetValue((EntryValue)a.CreateTextReader().ReadValue());
            list.Add(item);
        }
        TableEntry[] array = new TableEntry[list.Count];
        list.CopyTo(array, 0);
        table.SetEntries(array);
        return table;
    }

    /// <summary>
    /// A default TableEntry holds a null key and a null value.
    /// </summary>
    public struct TableEntry
    {
        private EntryKey key;
        private EntryValue value;

        public EntryKey GetKey()
        {
            return key;
        }

        public void SetKey(EntryKey a)
        {
            key = a;
        }

        public EntryValue GetValue()
        {
            return value;
        }

        public void SetValue(EntryValue a)
        {
            value = a;
        }
    }
}
