/*
 * Reads a record of id 0xde whose tokens first collect cell references and then read sections.
 * Each section can create a FormatRecord3 that gets the matching reference and is added to
 * context.asnr. After reading, ComposeSections runs on every record in that list.
 */
using System.Collections.Generic;

internal sealed class RecordReader5
{
    [FieldFlag]
    private ParseContext context;
    private List<CellRef> cellRefs; 
    internal string name; internal uint tag, revision;
    internal RecordReader5(ParseContext parseContext)
    {
        context = parseContext; cellRefs = new List<CellRef>();
    }
    internal void Load(PayloadMessage4 message, ProtoRecord proto)
    { ReadRecords(message, proto); foreach (FormatRecord3 s in context.asnr) s.ComposeSections(); }
    private void ReadRecords(PayloadMessage4 message, ProtoRecord proto)
    {
        RecordReader4 r = context.asoj(message.Code, new RecordId[] { (RecordId)0xde, }, proto, true); 
        // If asoj returns null, nothing is read, but Load still composes any records already in
        // context.asnr.
        if (r == null) return;
        int i = 0; while (true)
        {
            ParseToken token = r.bqyr();
            switch (token.Kind)
            {
                case 0: return;
                case 1: cellRefs.Add(CellRef.awwp(r)); break;
                // Section i takes cellRefs[i], so at least i+1 kind-1 tokens must come before it,
                // or indexing throws.
                case 2: ReadSection(r, i); i++; break;
                default: r.bqyq(token.Payload); break;
            }
        }
    }
    internal void ReadSection(RecordReader4 reader, int i) { reader.bqzm();
        FormatRecord3 record = null; while (true)
        {
            ParseToken token = reader.bqyr();
            switch (token.Kind)
            {
                case 0: return;
                // name, tag and revision are overwritten by each section, so they keep the last
                // values read.
                case 1: name = reader.bqzb(); break;
                case 2: tag = reader.bqzd(); break;
                case 3: record = new FormatRecord3(context); record.ReadFrom(reader); record.ConditionSet = cellRefs[i]; context.asnr.Add(record); break;
                // Items attach to the most recent record in this section. An item read before any
                // record is still consumed but then dropped.
                case 4: SectionItem im = new SectionItem(context); im.bofl(reader); if (record == null) break; if (record.Sections == null) record.Sections = new List<SectionItem>(); record.Sections.Add(im); break;
                case 5: revision = reader.bqzd(); break;
                default: reader.bqyq(token.Payload); break;
            }
        }
    }
}
