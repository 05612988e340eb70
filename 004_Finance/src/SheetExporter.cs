/// <summary>
/// Writes one worksheet of an ArchiveSession as text through a CommandWriter obtained for that
/// sheet's index. Export emits a fixed document start and head block, then a properties block built
/// from the sheet's view state, then a body where ReportBuilder writes the sheet. All literal text
/// comes from StringTable2. A sheetIndex of -1 turns Export into a no-op, although the constructor
/// still binds entry 0.
/// </summary>
internal sealed class SheetExporter
{
    private DocumentSession session;

    private Worksheet2 sheet;

    private int sheetIndex;

    private ArchiveSession archiveSession;

    /// <summary>
    /// With -1, the first selected entry is still cast to Worksheet2, so selectedEntries must hold
    /// a Worksheet2 at position 0 even when nothing is exported.
    /// </summary>
    internal SheetExporter(ArchiveSession archiveSession, int sheetIndex)
    {
        this.archiveSession = archiveSession;
        this.sheetIndex = sheetIndex;
        this.session = archiveSession.archive;
        if (sheetIndex != -1)
        {
            this.sheet = (Worksheet2)archiveSession.selectedEntries[sheetIndex];
            return;
        }
        this.sheet = (Worksheet2)archiveSession.selectedEntries[0];
    }

    internal void Export()
    {
        if (this.sheetIndex == -1)
        {
            return;
        }
        CommandWriter writer = null;
        // ebi runs in finally, so the writer is released even when a write step throws; if
        // GetNumberedPath itself throws, writer is still null and ebi is skipped.
        try
        {
            writer = this.archiveSession.GetNumberedPath(this.sheetIndex);
            writer.ebf(true);
            writer.ebj();
            writer.ebg();
            writer.ebg(false);
            // Every step appends to the same writer, so the order matters: document start, head,
            // the properties block between two fixed lines, then the body.
            this.WriteDocumentStart(writer);
            this.WriteHead(writer);
            writer.ebg(StringTable2.fmp(1901514194));
            this.WriteProperties(writer);
            writer.ebg(StringTable2.fmp(1901513367));
            writer.ebh();
            writer.ebj();
            this.ExportBody(writer);
            writer.ebj();
            writer.ebf();
            writer.ebj();
            writer.ebk();
        }
        finally
        {
            if (writer != null)
            {
                writer.ebi();
            }
        }
    }

    /// <summary>
    /// When entryName is set, the body gets an extra opening and closing line, with an outputName
    /// line after the opening one when outputName is present. ReportBuilder runs only when
    /// Visibility() returns EntryKind.Worksheet; otherwise only the surrounding lines are written.
    /// </summary>
    internal void ExportBody(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901514628));
        writer.ebj();
        if (this.archiveSession.entryName != null)
        {
            writer.ebg(StringTable2.fmp(1901525805));
            if (this.archiveSession.outputName != null)
            {
                string line = StringTable2.fmp(1901525700) + this.archiveSession.outputName + StringTable2.fmp(1901525672);
                writer.ebg(line);
            }
        }
        if (this.sheet.Visibility() == EntryKind.Worksheet)
        {
            ReportBuilder builder = new ReportBuilder(this.archiveSession, this.sheet, writer);
            builder.Write();
        }
        if (this.archiveSession.entryName != null)
        {
            writer.ebg(StringTable2.fmp(1901525588));
        }
        writer.ebj();
        writer.ebg(StringTable2.fmp(1901514564));
    }

    private void WriteDocumentStart(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901526382) + this.archiveSession.fullName + StringTable2.fmp(1901526305));
        writer.ebg(StringTable2.fmp(1901525571));
        writer.ebg(StringTable2.fmp(1901525614));
    }

    private void WriteHead(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901525536));
        writer.ebg(StringTable2.fmp(1901514513));
        writer.ebg(StringTable2.fmp(1901525463));
        writer.ebg(StringTable2.fmp(1901525473));
        writer.ebg(StringTable2.fmp(1901525387));
        writer.ebg(StringTable2.fmp(1901525333));
        writer.ebg(StringTable2.fmp(1901514388));
        writer.ebg(StringTable2.fmp(1901525374));
        writer.ebg(StringTable2.fmp(1901525267));
        writer.ebg(StringTable2.fmp(1901514513));
        writer.ebg(StringTable2.fmp(1901514527));
        writer.ebg(StringTable2.fmp(1901514511));
        writer.ebg(StringTable2.fmp(1901514461));
        writer.ebg(StringTable2.fmp(1901514474));
        writer.ebg(StringTable2.fmp(1901514388));
        writer.ebg(StringTable2.fmp(1901525283));
        writer.ebg(StringTable2.fmp(1901513252));
        writer.ebg(StringTable2.fmp(1901525246));
        writer.ebg(StringTable2.fmp(1901524042));
        writer.ebg(StringTable2.fmp(1901525148));
        writer.ebg(StringTable2.fmp(1901525159));
        writer.ebg(StringTable2.fmp(1901525115));
        // NumberFormatter.eex formats the sheet index, which is spliced between two fixed strings;
        // fullName is spliced the same way further down.
        writer.ebg(StringTable2.fmp(1901525025) + NumberFormatter.eex(this.sheetIndex) + StringTable2.fmp(1901520835));
        writer.ebg(StringTable2.fmp(1901520842));
        writer.ebg(StringTable2.fmp(1901520889));
        writer.ebg(StringTable2.fmp(1901538252));
        writer.ebg(StringTable2.fmp(1901538929));
        writer.ebg(string.Empty);
        writer.ebg(StringTable2.fmp(1901520778));
        writer.ebg(StringTable2.fmp(1901520812) + this.archiveSession.fullName + StringTable2.fmp(1901520752));
        writer.ebg(StringTable2.fmp(1901520762));
        writer.ebg(StringTable2.fmp(1901520743));
        writer.ebg(StringTable2.fmp(1901514648));
        writer.ebg(StringTable2.fmp(1901513145));
        writer.ebg(StringTable2.fmp(1901513129));
    }

    internal void WriteProperties(CommandWriter writer)
    {
        // The width comes from the cell table's npf value converted by TextEscaper.ToWidthUnits.
        // Each conditional line below is written only in the stated state: tab selected, hidden,
        // unlocked, unprotected, and a non-zero Zoom or ScrollTop.
        long width = TextEscaper.ToWidthUnits(this.sheet.CellTable().npf());
        writer.ebg(StringTable2.fmp(1901520668));
        writer.ebg(string.Concat(StringTable2.fmp(1901520697), width, StringTable2.fmp(1901520592)));
        this.WriteZoom(writer);
        if (this.sheet.IsTabSelected())
        {
            writer.ebg(StringTable2.fmp(1901520587));
        }
        if (!this.sheet.IsVisible())
        {
            writer.ebg(StringTable2.fmp(1901520638));
        }
        if (!this.sheet.IsLocked())
        {
            writer.ebg(StringTable2.fmp(1901520520));
        }
        if (!this.sheet.IsProtected())
        {
            writer.ebg(StringTable2.fmp(1901520554));
        }
        if (this.sheet.Zoom() != 0)
        {
            writer.ebg(StringTable2.fmp(1901520461) + NumberFormatter.eex(this.sheet.Zoom()) + StringTable2.fmp(1901520488));
        }
        if (this.sheet.ScrollTop() != 0)
        {
            writer.ebg(StringTable2.fmp(1901520391) + NumberFormatter.eex(this.sheet.ScrollTop()) + StringTable2.fmp(1901520446));
        }
        this.WriteOptions(writer);
        writer.ebg(StringTable2.fmp(1901520345));
    }

    private void WriteOptions(CommandWriter writer)
    {
    }

    /// <summary>
    /// Writes a line only when ZoomPercent is not 100, so the default zoom produces no output.
    /// </summary>
    private void WriteZoom(CommandWriter writer)
    {
        int zoom = this.sheet.ZoomPercent();
        if (zoom != 100)
        {
            writer.ebg(StringTable2.fmp(1901520373) + NumberFormatter.eex(zoom) + StringTable2.fmp(1901520357));
        }
    }
}
