/*
 * Declares a table that maps chars to int indices and loads from a stream, with a leaveOpen flag
 * and an optional strict flag. It exposes font appliers, string entries and object entries, each
 * by int key, and an emptiness check. It can also set a string entry, which returns an int.
 */
using System.Collections.Generic;
using DraneZo;

internal interface IEntryTable
{
    int IndexOf(char value);
    void Load(System.IO.Stream stream, bool leaveOpen);
    void Load(System.IO.Stream stream, bool leaveOpen, bool strict);
    IDictionary<int, IFontApplier> GetFontAppliers();
    IEnumerable<KeyValuePair<int, string>> GetStringEntries();
    bool IsEmpty();
    IEnumerable<KeyValuePair<int, object>> GetValueEntries();
    int SetEntry(int key, string value);
}
