/// <summary>
/// Loads a workbook from a zip archive. Load runs WorkbookInvoker.RunScript on the workbook and
/// then reads one archive entry twice through a shared WorkbookContext: first with
/// SheetReader.ReadSheets, then, from a freshly opened stream, with SheetImporter, which also
/// applies pictures from the archive.
/// </summary>
internal sealed class WorkbookLoader2
{
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    [FieldFlag]
    private ZipArchive archive;
    [FieldFlag]
    private Aspose.Cells.LoadOptions loadOptions;
    private WorkbookContext context;

    internal WorkbookLoader2(Aspose.Cells.Workbook c, ZipArchive e, Aspose.Cells.LoadOptions g)
    {
        workbook = c;
        archive = e;
        loadOptions = g;
        context = new WorkbookContext(c);
    }

    internal void Load()
    {
        WorkbookInvoker.RunScript(workbook);
        ReadContent();
    }

    private void ReadContent()
    {
        XmlTokenReader c = StreamHelper.OpenEntry(archive, StringTable.Get(-301339567), true);
        // A missing entry raises a CellsException of type FileFormat.
        if (c == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, StringTable.Get(-301318445));
        }

        SheetReader sheetReader = new SheetReader(context);
        try
        {
            sheetReader.ReadSheets(c);
        }
        finally
        {
            c.Close();
        }
        // The entry is opened again because the first stream has already been read and closed.
        c = StreamHelper.OpenEntry(archive, StringTable.Get(-301339567), true);
        try
        {
            SheetImporter importer = new SheetImporter(context);
            importer.ReadWorksheetBlock(c);
            importer.ApplyPictures(archive);
        }
        finally
        {
            c.Close();
        }
    }
}
