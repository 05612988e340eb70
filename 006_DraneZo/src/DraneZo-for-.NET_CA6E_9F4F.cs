/*
 * Declares an object list that exposes its items as IList<ListEntry> with a selected item, and a
 * disposable readable-writer that combines four base interfaces. The readable-writer adds get/set
 * pairs for buffer size, open state, read and write counts, and reader and writer alignments.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IObjectList
{
    object GetItemValue();
    object GetSelectedItem();
    System.Collections.Generic.IList<ListEntry> GetItems();
    void SetItems(System.Collections.Generic.IList<ListEntry> param0);
}
internal interface IReadableWriter : IReadable, IElementCursor, ISeries, IDisposable
{
    int GetBufferSize();
    void SetBufferSize(int param0);
    ElementAlignment GetReader();
    void SetReader(ElementAlignment param0);
    bool IsOpen();
    void SetOpen(bool param0);
    int GetReadCount();
    void SetReadCount(int param0);
    int GetWriteCount();
    void SetWriteCount(int param0);
    ElementAlignment GetWriter();
    void SetWriter(ElementAlignment param0);
}
