/*
 * Turns each XBRL instance of a document into worksheets of a spreadsheet session, then saves that
 * session in one chosen format. Export walks the instances and their report tables, adding one
 * worksheet per qualifying table, and fills it through ExportTable. The output goes to the stream
 * when one was given, otherwise to the file name. The format kind picks the save settings object.
 */
using System;
using System.IO;
using Aspose.Finance.Xbrl;

internal sealed class XbrlExporter
{
    private XbrlDocument _document;

    private Stream _fileStream;

    private string _fileName;

    private DocumentSession _session;

    /// <summary>
    /// Set by the caller before Export. It is read only when saving CSV to a stream.
    /// </summary>
    internal SaveOptions Options;

    /// <summary>
    /// Stays Xls for the constructor that takes no format kind.
    /// </summary>
    private CellValueKind _formatType = CellValueKind.Xls;

    internal XbrlExporter(XbrlDocument document, Stream outputStream)
    {
        this._document = document;
        this._fileStream = outputStream;
    }

    internal XbrlExporter(XbrlDocument document, Stream outputStream, CellValueKind formatType)
    {
        this._document = document;
        this._fileStream = outputStream;
        this._formatType = formatType;
    }

    internal XbrlExporter(XbrlDocument document, string outputFile, CellValueKind formatType)
    {
        this._document = document;
        this._fileName = outputFile;
        this._formatType = formatType;
    }

    internal void Export()
    {
        this._session = new DocumentSession();
        foreach (XbrlInstance xbrlInstance in this._document.XbrlInstances)
        {
            XbrlReportBuilder reportBuilder = new XbrlReportBuilder(xbrlInstance);
            foreach (TableBuilder table in reportBuilder.GetSections())
            {
                // Tables with no rows, or with only one section, get no worksheet.
                if (table.GetRows().Count != 0 && table.GetSections().Count > 1)
                {
                    Worksheet2 worksheet = this._session.GetItems()[this._session.GetItems().Add()];
                    this.ExportTable(table, worksheet);
                }
            }
        }

        if (this._formatType == CellValueKind.Csv)
        {
            if (this._fileStream != null)
            {
                ColumnSettings columnSettings = new ColumnSettings();
                // Only a SecHtmlReportSaveOption supplies the caption. Any other option type
                // leaves the default column settings.
                if (this.Options != null && this.Options is SecHtmlReportSaveOption)
                {
                    columnSettings.Caption = ((SecHtmlReportSaveOption)this.Options).AttachedFilesDirectory;
                }

                this._session.SaveToStream(this._fileStream, columnSettings);
            }
            else
            {
                this._session.SaveToFile(this._fileName, new ColumnSettings());
            }
        }
        else if (this._formatType == CellValueKind.Xlsx)
        {
            if (this._fileStream != null)
            {
                DocumentWriter documentWriter = new DocumentWriter();
                this._session.SaveToStream(this._fileStream, documentWriter);
            }
            else
            {
                this._session.SaveToFile(this._fileName, new DocumentWriter());
            }
        }
        else
        {
            if (this._fileStream != null)
            {
                this._session.SaveToStream(this._fileStream, new ActiveOptions());
            }
            else
            {
                this._session.SaveToFile(this._fileName, new ActiveOptions());
            }
        }
    }

    private void ExportTable(TableBuilder sourceTable, Worksheet2 targetWorksheet)
    {
        if (sourceTable.GetLabel() != null)
        {
            // A label the worksheet rejects as a name raises an exception, which is ignored, so
            // the sheet keeps its default name.
            try
            {
                targetWorksheet.Name = sourceTable.GetLabel();
            }
            catch (Exception)
            {
            }
        }

        int column;
        int row = 0;
        column = 0;
        Cell cell = targetWorksheet.CellTable.GetCell(row, column);
        // Row 0 holds the caption in column 0 and the header titles from column 1 onward.
        cell.SetObjectValue(sourceTable.GetCaption());
        column++;
        foreach (IndexedItem header in sourceTable.GetCells())
        {
            cell = targetWorksheet.CellTable.GetCell(row, column++);
            cell.SetObjectValue(header.Item.GetDisplayTitle());
        }

        row++;
        column = 0;
        foreach (SourceInfo section in sourceTable.GetSections())
        {
            // Each section gets its own row, with its title in column 0. Column is now 1, so an
            // entry whose column Index is 2 lands in column 3, under its header.
            cell = targetWorksheet.CellTable.GetCell(row, column++);
            cell.SetObjectValue(section.GetTitle());
            foreach (CellEntry entry in section.GetItems())
            {
                cell = targetWorksheet.CellTable.GetCell(row, column + entry.GetColumn().Index);
                string text = entry.GetValue();
                // Longer values are cut to their first 32000 characters before they are stored.
                if (text.Length > 32000)
                {
                    text = text.Substring(0, 32000);
                }

                cell.SetObjectValue(text);
            }

            row++;
            column = 0;
        }
    }
}
