/*
 * Collects FieldSpec entries for one kind and writes them as a block. The block holds the kind and
 * a 1, then each entry through CellRecordWriter in insertion order, then two iic markers, all
 * between a pair of yuh calls.
 */
using System.Collections;

namespace Aspose.Diagram;

internal sealed class EntryTable : DocumentWrapper
{
    private short kind;

    private short nextId = 1;

    private ArrayList entries = new ArrayList();

    public EntryTable(PageWriter2 writer, short kind)
        : base(writer)
    {
        this.kind = kind;
    }

    public void AddEntry(short type, TransformMatrix matrix, string name)
    {
        AddEntry(type, matrix, name, false);
    }

    public void AddEntry(short type, TransformMatrix matrix, string name, bool hidden)
    {
        // Ids run from 1 in call order, so the third entry gets 3; the short wraps to a negative
        // value after 32767 entries.
        FieldSpec value = new FieldSpec(type, matrix, nextId++, name, hidden);
        entries.Add(value);
    }

    public void WriteEntries()
    {
        RecordHeaderWriter headerWriter = new RecordHeaderWriter(GetWrapped());
        headerWriter.yuh();
        GetOwner().iid(kind);
        GetOwner().iid(1);
        CellRecordWriter cellWriter = new CellRecordWriter(GetWrapped());
        foreach (FieldSpec item in entries)
        {
            cellWriter.WriteShapeRecord(item);
        }
        GetOwner().iic(EntryFlag2.Terminator, 0);
        GetOwner().iic(EntryFlag2.None, 0);
        headerWriter.yuh(EntryFlag2.CellBookmarkExports);
    }

    public short Kind()
    {
        return kind;
    }
}
