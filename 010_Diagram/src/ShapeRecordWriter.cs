/// <summary>
/// Writes a shape's non-default XForm, Foreign, TextXForm and TextBlock sections. WriteShapeData
/// builds each present section as a padded BinaryRecord and keeps it in records. It writes that
/// record's 18-byte header into an index block, then sends the whole block through RecordWriter2
/// and flushes. CountSections sizes the block and must use the same default checks as
/// WriteShapeData.
/// </summary>
internal sealed class ShapeRecordWriter {
    private Aspose.Diagram.Shape shape;

    private FormulaParser parser;

    internal System.Collections.Generic.List<BinaryRecord> records = new System.Collections.Generic.List<BinaryRecord>();

    private RecordWriter2 writer;
    internal RecordNode currentRecord;
    public ShapeRecordWriter(Aspose.Diagram.Shape targetShape, RecordWriter2 recordWriter, FormulaParser formulaParser) {
        shape = targetShape;
        writer = recordWriter;
        parser = formulaParser;
    }

    internal void WriteShapeData() {
        int count = CountSections();
        // Layout is a 32-byte prefix, then one 18-byte header per section, then 4 bytes per
        // section for indices. For example, two sections give 2*18 + 2*4 + 32 = 76 bytes: headers
        // at offsets 32 and 50, indices from 68.
        byte[] array = new byte[count * 18 + count * 4 + 32];
        array[0] = 24;
        // The section count is written twice, at offsets 20 and 24.
        System.Array.Copy(System.BitConverter.GetBytes(count), 0, array, 20, 4);
        int position = 24;
        System.Array.Copy(System.BitConverter.GetBytes(count), 0, array, position, 4);
        // Skips past the second count and four more bytes to offset 32, where the first section
        // header goes.
        position += 8;
        BinaryChunk2 chunk = null;
        BinaryRecord record = null;
        // Headers are written in the order XForm, Foreign, TextXForm, TextBlock. Each condition
        // must match the one in CountSections, or the header writes would not fit the buffer as
        // sized.
        if (!shape.XForm.IsDefault()) {
            chunk = DiagramRecordBuilder.CreateXFormRecord(shape.GetEffectiveXForm(), 0, 2, parser);
            record = DiagramRecordBuilder.CreatePaddedRecord(chunk.GetBytes(), 155, 67);
            records.Add(record);
            DiagramRecordBuilder.WriteRecordHeader(array, record.GetHeader(), position);
            position += 18;
        }
        if (!shape.Foreign.IsDefault()) {
            chunk = DiagramRecordBuilder.CreateForeignRecord(shape.Foreign, shape.ForeignData, 0, 2);
            record = DiagramRecordBuilder.CreatePaddedRecord(chunk.GetBytes(), 152, 67);
            records.Add(record);
            DiagramRecordBuilder.WriteRecordHeader(array, record.GetHeader(), position);
            position += 18;
        }
        if (!shape.TextXForm.IsDefault()) {
            chunk = DiagramRecordBuilder.CreateTextXFormRecord(shape.GetEffectiveTextXForm(), 0, 2, parser);
            record = DiagramRecordBuilder.CreatePaddedRecord(chunk.GetBytes(), 156, 67);
            records.Add(record);
            DiagramRecordBuilder.WriteRecordHeader(array, record.GetHeader(), position);
            position += 18;
        }
        if (!shape.TextBlock.IsDefault()) {
            chunk = DiagramRecordBuilder.BuildTextBlockSection(shape.GetEffectiveTextBlock(), 0, 2, parser);
            record = DiagramRecordBuilder.CreatePaddedRecord(chunk.GetBytes(), 135, 67);
            records.Add(record);
            DiagramRecordBuilder.WriteRecordHeader(array, record.GetHeader(), position);
            position += 18;
        }
        // Index entries are written right after the last header, one per section.
        DiagramRecordBuilder.WriteSequentialIndices(array, position, count);
        writer.Write(array, 0, array.Length);
        writer.Flush();
    }

    /// <summary>
    /// With no non-default sections the count is zero and a 32-byte block with no headers or
    /// indices is written.
    /// </summary>
    private int CountSections() {
        int count = 0;
        if (!shape.Foreign.IsDefault()) {
            count++;
        }
        if (!shape.XForm.IsDefault()) {
            count++;
        }
        if (!shape.TextXForm.IsDefault()) {
            count++;
        }
        if (!shape.TextBlock.IsDefault()) {
            count++;
        }
        return count;
    }
}
