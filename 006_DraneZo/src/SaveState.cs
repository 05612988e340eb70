/// <summary>
/// Reads and writes a record whose layout depends on a version number that starts at 2: a version
/// above 0 adds the state entry, and above 1 also the aligned record. Write replaces the version,
/// so it must be called before reading or writing for the layout to match the stream; version 1
/// omits the aligned record, and 0 or less gives no content.
/// </summary>
internal sealed class SaveState : BinaryRecord10, IShortSink {
    private short version = 2;
    private RecordEntry state = new RecordEntry();
    private AlignedRecord alignedRecord = new AlignedRecord();

    public RecordEntry GetState() {
        var self = this;
        RecordEntry current = self.state;
        return current;
    }

    public void SetState(RecordEntry value) {
        state = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader) {
        var self = this;
        if (self.version > 0) {
            var owner = this;
            var entry = owner.state;
            var input = reader;
            entry.ReadFrom(input);
        }

        if (version > 1) {
            alignedRecord.ReadFrom(reader);
        }

    }

    protected override void WriteContent(System.IO.BinaryWriter writer) {
        var self = this;
        if (self.version > 0) {
            var owner = this;
            var entry = owner.state;
            var output = writer;
            entry.WriteTo(output);
        }

        if (version > 1) {
            alignedRecord.WriteTo(writer);
        }

    }

    public void Write(short value) {
        version = value;
    }
}
