using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// Converts e-mail messages to spreadsheet files.
/// </summary>
internal sealed class SpreadsheetConverter4 : ConverterBase<MapiAttachmentSource, SpreadsheetConvertOptions>
{
    public SpreadsheetConverter4(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(MsgLoader.CanLoad, new FileType[]
    {
        SpreadsheetFileType.Xls,
        SpreadsheetFileType.Xlsx,
        SpreadsheetFileType.Xlsm,
        SpreadsheetFileType.Xlsb,
        SpreadsheetFileType.Csv,
        SpreadsheetFileType.Ods,
        SpreadsheetFileType.Xltx,
        SpreadsheetFileType.Xltm,
        SpreadsheetFileType.Tsv,
        SpreadsheetFileType.Xlam
    });

    /// <summary>
    /// Performs actual document processing
    /// </summary>
    /// <param name="document">Source document to process</param>
    /// <param name="stream">Data stream where result will be saved</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    protected override void WriteOutput(MapiAttachmentSource document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        MapiAttachmentSource spreadsheetDocument = document;
        EmailLoadOptions options = spreadsheetDocument.GetLoadOptions() as EmailLoadOptions ?? new EmailLoadOptions();
        using (var word = new MemoryStream())
        {
            // Write the message to the buffer
            WriteToStreamWithWorkbookNameAvoidFileIssue(spreadsheetDocument, word);

            // Set up the load options, using our special delegate for font name substitution.
            var loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.MHtml);
            IndividualFontConfigs fontConfigs = new IndividualFontConfigs();
            fontConfigs.SetFontFolders(spreadsheetDocument.GetWhitelist().ToArray(), true);
            loadOptions.FontConfigs = fontConfigs;
            FontSubstitution.ApplyToIndividualConfigs(loadOptions.FontConfigs, options);

            // Load using specific options, save in standard format now...
            using (Workbook book = DocumentLoader2.LoadCadWithOptions(word, loadOptions))
                book.Save(stream, Aspose.Cells.SaveFormat.Xlsx);
        }
    }

    /// <summary>
    /// Performs actual document single page conversion
    /// </summary>
    /// <param name="document">Source document to process</param>
    /// <param name="stream">The stream.</param>
    /// <param name="pageNumber">The page number.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    protected override void WritePage(MapiAttachmentSource document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        throw new NotSupportedException("Specifying page number is not supported for Spreadsheet page conversion");
    }
}
