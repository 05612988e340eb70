/// <summary>
/// Builds a record of type 419 from a revision format at construction, filling Data with the shared
/// revision header, a flag byte, two 4-byte indexes and the cell areas.
/// </summary>
internal sealed class RevisionFormatSerializer : RecordBase {
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    [FieldFlag]
    private Aspose.Cells.Revisions.RevisionFormat format;

    internal RevisionFormatSerializer(Aspose.Cells.Revisions.RevisionFormat revisionFormat, Aspose.Cells.Workbook book) {
        RecordType = 419;
        workbook = book;
        format = revisionFormat;
        Serialize();
    }

    private void Serialize() {
        // 27 bytes of fixed content plus 16 per area, e.g. two areas give 59; null or empty Areas
        // add nothing.
        int size = 27;
        if (format.Areas != null && format.Areas.Count > 0) {
            size += 16 * format.Areas.Count;
        }

        Data = new byte[size];
        RevisionRecord record = new RevisionRecord(format);
        int offset = record.WriteTo(Data);
        // Flag bits: 1 when HasFormat, 2 when Format is also non-null (never without 1), 4 when
        // cleared.
        int flags = 0;
        if (format.HasFormat) {
            flags |= 1;
            if (format.Format != null) {
                flags |= 2;
            }
        }

        if (format.IsCleared) {
            flags |= 4;
        }

        Data[offset] = (byte) flags;
        offset++;
        // BitConverter writes both indexes in the machine's byte order.
        System.Array.Copy(System.BitConverter.GetBytes(format.StyleIndex), 0, Data, offset, 4);
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes(format.FormatIndex), 0, Data, offset, 4);
        offset += 4;
        RevisionLogWriter2.WriteCellAreas(format.Areas, Data, offset);
    }
}
