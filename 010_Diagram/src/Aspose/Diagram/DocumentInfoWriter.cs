/*
 * Serialises a DocumentInfo through a PropertyWriter as one block. The block holds some header
 * values, then the info's name, label, code, summary, priority, note and depth as keyed entries,
 * then a nested block with one entry per option row. Each block opened by a single-argument Write
 * is closed by a matching WriteEnd, so these calls must stay paired and in this order.
 */
namespace Aspose.Diagram
{
    internal sealed class DocumentInfoWriter : ShapeGeometryBase
    {
        private DocumentInfo info;
        private PropertyWriter writer;

        public DocumentInfoWriter(DocumentInfo info, PropertyWriter writer)
        {
            this.info = info;
            this.writer = writer;
        }

        public override void Save()
        {
            this.writer.Write(true);
            this.writer.Write(StringTable.GetString2(-231420478));
            this.writer.WriteOptional(StringTable.GetString2(-231420461), StringTable.GetString2(-231420505));
            this.writer.Write(StringTable.GetString2(-231420809), this.info.Name());
            this.writer.Write(StringTable.GetString2(-231420863), this.info.Label());
            this.writer.Write(StringTable.GetString2(-231420841), this.info.Code());
            this.writer.Write(StringTable.GetString2(-231420896), this.info.Summary());
            this.writer.Write(StringTable.GetString2(-231420914), this.info.Priority());
            this.writer.Write(StringTable.GetString2(-231420907), this.info.Note());
            this.writer.Write(StringTable.GetString2(-231420683), this.info.Depth().ToString());
            // Options are written before the outer WriteEnd, so they nest inside the document
            // block.
            this.WriteOptions();
            this.writer.WriteEnd();
        }

        private void WriteOptions()
        {
            this.writer.Write(StringTable.GetString2(-231420706));
            foreach (Row2 row in this.info.Options())
            {
                this.WriteOption(row);
            }
            this.writer.WriteEnd();
        }

        private void WriteOption(Row2 row)
        {
            this.writer.Write(StringTable.GetString2(-231420758));
            // Name and value go through WriteOptional rather than Write, unlike the fields in
            // Save.
            this.writer.WriteOptional(StringTable.GetString2(-231419230), row.GetName());
            this.writer.WriteOptional(StringTable.GetString2(-231419173), row.GetValue());
            this.writer.WriteEnd();
        }
    }
}
