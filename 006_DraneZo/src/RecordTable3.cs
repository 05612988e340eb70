/*
 * Reads and writes a header record followed by a list of item records. When reading, the header's
 * payload descriptor supplies the item count and a flags value that sets how the items are read.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class RecordTable3 : BinaryRecord10 {
    private SerializedStateRecord header = new SerializedStateRecord();
    private System.Collections.Generic.List<BinaryRecord7> items = new System.Collections.Generic.List<BinaryRecord7>();

    public RecordTable3() {
    }

    public SerializedStateRecord GetHeader() {
        return header;
    }

    public void SetHeader(SerializedStateRecord value) {
        header = value;
    }

    public System.Collections.Generic.List<BinaryRecord7> GetItems() {
        return items;
    }

    public void SetItems(System.Collections.Generic.List<BinaryRecord7> value) {
        items = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader) {
        GetHeader().ReadFrom(reader);
        ushort count = GetHeader().GetPayload().GetDescriptor().GetEntryCount();
        // Items are read through a new ContextBinaryReader over the same base stream, so reading
        // continues where the header ended; a descriptor flags value above zero turns on that
        // reader's option.
        ContextBinaryReader itemReader = new ContextBinaryReader(reader.BaseStream, header.GetPayload().GetDescriptor().GetFlags() > 0);
        for (int i = 0; i < count; i++) {
            BinaryRecord7 item = new BinaryRecord7();
            item.ReadFrom(itemReader);
            GetItems().Add(item);
        }
    }

    /// <summary>
    /// Writing does not update the entry count in the header, so that count must already equal the
    /// item list's length for the data to read back the same.
    /// </summary>
    protected override void WriteContent(System.IO.BinaryWriter writer) {
        GetHeader().WriteTo(writer);
        foreach (BinaryRecord7 item in GetItems()) {
            item.WriteTo(writer);
        }
    }
}
