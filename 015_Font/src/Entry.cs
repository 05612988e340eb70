/// <summary>
/// Abstract entry that keeps a record size set at construction; the position goes to the base, and
/// subclasses supply the label.
/// </summary>
internal abstract class Entry : GlyphTableBase {
    protected int RecordSize;
    public int GetRecordSize() {
        return this.RecordSize;
    }
    internal abstract string GetLabel();
	internal Entry(long position, int recordSize) : base(position) {
        this.RecordSize = recordSize;
	}
}
