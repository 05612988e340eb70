/// <summary>
/// Writes a fixed text listing through the CommandWriter that the session returns from
/// GetBackupPath. It writes a block of string-table lines in a fixed order, with the session's
/// fullName spliced into one of them. It then writes one numbered line for each visible worksheet
/// in the session's selected entries, and finally a fixed closing block followed by ebk. The
/// writer's ebi call sits in a finally block, so it runs even when a write throws partway through.
/// </summary>
internal sealed class ReportWriter2
{
    private ArchiveSession session;

    internal ReportWriter2(ArchiveSession session)
    {
        this.session = session;
    }

    internal void WriteReport()
    {
        CommandWriter writer = this.session.GetBackupPath();

        try
        {
            writer.ebf(StringTable2.fmp(1901526567));
            writer.ebg(StringTable2.fmp(1901526482));
            writer.ebg(StringTable2.fmp(1901526465));
            writer.ebg(StringTable2.fmp(1901526408));
            writer.ebg(StringTable2.fmp(1901526359));
            // The session's fullName is concatenated between two string-table fragments and
            // written as one line.
            writer.ebg(StringTable2.fmp(1901526382) + this.session.fullName + StringTable2.fmp(1901526305));
            writer.ebg(string.Empty);
            writer.ebg(StringTable2.fmp(1901513217));
            writer.ebg(StringTable2.fmp(1901513252));
            writer.ebg(StringTable2.fmp(1901526312));
            writer.ebg(StringTable2.fmp(1901526219));
            writer.ebg(StringTable2.fmp(1901514648));
            writer.ebg(StringTable2.fmp(1901513145));
            writer.ebg(StringTable2.fmp(1901514513));
            writer.ebg(StringTable2.fmp(1901513252));
            writer.ebg(StringTable2.fmp(1901526158));
            writer.ebg(StringTable2.fmp(1901526200));
            writer.ebg(StringTable2.fmp(1901526104));
            writer.ebg(StringTable2.fmp(1901526131));
            writer.ebg(StringTable2.fmp(1901538929));
            writer.ebg(StringTable2.fmp(1901514474));
            writer.ebg(StringTable2.fmp(1901514388));
            writer.ebg(StringTable2.fmp(1901526122));
            writer.ebg(StringTable2.fmp(1901526040));
            writer.ebg(StringTable2.fmp(1901525968));
            writer.ebg(StringTable2.fmp(1901526007));
            
            // The loop walks every selected entry, but only visible worksheets are written, so
            // numbering can have gaps. For example, if the second of three entries is hidden, the
            // lines carry the numbers 1 and 3.
            for (int i = 0; i < this.session.selectedEntries.Count; i++)
            {
                // The cast requires every selected entry to be a Worksheet2; any other type throws
                // InvalidCastException and skips the rest of the report except the finally block.
                Worksheet2 worksheet = (Worksheet2)this.session.selectedEntries[i];
                if (worksheet.IsVisible())
                {
                    CommandWriter lineWriter = writer;
                    string[] parts = new string[5];
                    parts[0] = StringTable2.fmp(1901525987);
                    // The 1-based position i + 1 is passed to TextEscaper.PadNumber with width
                    // argument 3.
                    parts[1] = TextEscaper.PadNumber(i + 1, 3);
                    parts[2] = StringTable2.fmp(1901525933);
                    parts[3] = worksheet.Name();
                    parts[4] = StringTable2.fmp(1901525868);
                    lineWriter.ebg(string.Concat(parts));
                }
            }

            writer.ebj();
            writer.ebg(StringTable2.fmp(1901527005));
            writer.ebg(StringTable2.fmp(1901523109));
            writer.ebg(StringTable2.fmp(1901514564));
            writer.ebg(StringTable2.fmp(1901525823));
            writer.ebj();
            writer.ebk();
        }
        finally
        {
            // The null check keeps the finally block from throwing a second exception if
            // GetBackupPath returned null.
            if (writer != null)
            {
                writer.ebi();
            }
        }
    }
}
