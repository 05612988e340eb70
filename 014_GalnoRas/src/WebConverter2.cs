/*
 * Turns a JSON source stream into JSON or XML output. For a JSON target the source bytes are
 * copied unchanged. For an XML target the JSON is imported into the first worksheet of a new
 * spreadsheet, the filled range is exported as a DataTable, and that table is written as XML. Page
 * output always throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Text;

using Aspose.Cells;
using Aspose.Cells.Utility;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WebConverter2 : ConverterBase<StreamDocumentLoader, WebConvertOptions>
{
    public WebConverter2(ConversionRequest request)
        : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(WebJsonConverter.CanLoad, new WebFileType[] { WebFileType.Json, WebFileType.Xml });

    /// <summary>
    /// Convert file to targetType
    /// </summary>
    /// <param name="document">Instance of StreamDocumentLoader</param>
    /// <param name="outputStream">Output Stream</param>
    /// <param name="cancellationToken">Cancellation Token</param>
    protected override void WriteOutput(StreamDocumentLoader document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        if (GetConvertOptions().Format == WebFileType.Json)
        {
            var fileBuffer = new byte[16384];
            // Seeks to the start so the copy includes the whole source. Copying runs in 16 KB
            // chunks until Read returns 0.
            document.GetDocument().Seek(0, SeekOrigin.Begin);
            int read;
            while ((read = document.GetDocument().Read(fileBuffer, 0, fileBuffer.Length)) > 0)
            {
                outputStream.Write(fileBuffer, 0, read);
            }
        }
        else
        {
            using (Workbook workbook = DocumentLoader2.CreateSpreadsheet())
            {
                var worksheet = workbook.Worksheets[0];
                // The whole stream is decoded as UTF-8 text, since ImportData takes the JSON as a
                // string.
                string testStr = Encoding.UTF8.GetString(StreamUtilities.ToByteArray(document.GetDocument()));
                JsonLayoutOptions options = new JsonLayoutOptions();
                options.ArrayAsTable = true;
                JsonUtility.ImportData(testStr, worksheet.Cells, 0, 0, options);
                var lastcell = worksheet.Cells.LastCell;
                // A sheet with no cells has no LastCell, which gives an empty table. Otherwise the
                // range runs from the first cell to the last cell inclusive, so a last cell at row
                // 4, column 2 gives 5 rows by 3 columns, with the first row taken as column names.
                var dataTable = lastcell == null
                    ? new System.Data.DataTable()
                    : worksheet.Cells.CreateRange(0, 0, lastcell.Row + 1, lastcell.Column + 1).ExportDataTable(new ExportTableOptions { ExportColumnName = true });
                // The table name sets the XML element name written for each row.
                dataTable.TableName = worksheet.Name;
                dataTable.WriteXml(outputStream, true);

            }
        }
    }

    /// <summary>
    /// Page conversion is not supported
    /// </summary>
    /// <param name="document">Instance of StreamDocumentLoader</param>
    /// <param name="outputStream">Output Stream</param>
    /// <param name="pageNumber">Page number</param>
    /// <param name="cancellationToken">Cancellation Token</param>
    protected override void WritePage(StreamDocumentLoader document, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        // Always throws, so only whole-document conversion is possible.
        throw new NotSupportedException(ResourceStrings.GetString(1061108721));
    }
}
