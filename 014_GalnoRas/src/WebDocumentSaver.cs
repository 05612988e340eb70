/// <summary>
/// Saves a VCF contact document as HTML by way of a spreadsheet. The contacts are exported to XLSX
/// in memory, loaded as an Aspose.Cells workbook, and saved as one HTML file with embedded images.
/// Only whole-document output is supported, and writing a single page throws.
/// </summary>
internal sealed class WebDocumentSaver : ConverterBase<VcfDocument, GalnoRas.Conversion.Options.Convert.WebConvertOptions>
{
    public WebDocumentSaver(ConversionRequest settings) : base(settings)
    {
    }

    /// <summary>
    /// Sources are the VcfLoader types, and the only targets are HTML and HTM.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<VcfDocument, GalnoRas.Conversion.Options.Convert.WebConvertOptions>.CreateSourceTargetPairs(VcfLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.WebFileType.Html,
        GalnoRas.Conversion.FileTypes.WebFileType.Htm
    });

    protected override void WriteOutput(VcfDocument document, global::System.IO.Stream outputStream, global::System.Threading.CancellationToken token = default(global::System.Threading.CancellationToken))
    {
        VcfDocument vcfDocument = document;
        using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
        {
            ContactExporter.SaveContactsXlsx(memoryStream, vcfDocument.GetDocument());
            // LoadFormat.Auto lets Cells detect the format of the exported bytes.
            using (Aspose.Cells.Workbook workbook = DocumentLoader2.LoadCadWithOptions(memoryStream, new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Auto)))
            {
                // Base64 images and single-file output inline everything, so the whole result fits
                // in the one output stream.
                Aspose.Cells.HtmlSaveOptions saveOptions = new Aspose.Cells.HtmlSaveOptions
                {
                    ExportImagesAsBase64 = true,
                    SaveAsSingleFile = true
                };
                workbook.Save(outputStream, saveOptions);
            }
        }
    }

    protected override void WritePage(VcfDocument document, global::System.IO.Stream outputStream, int index, global::System.Threading.CancellationToken token = default(global::System.Threading.CancellationToken))
    {
        // Any request to write a single page fails with NotSupportedException, whose message comes
        // from the resource strings.
        throw new global::System.NotSupportedException(ResourceStrings.Get(1061106276));
    }
}
