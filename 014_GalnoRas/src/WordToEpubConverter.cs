/*
 * Saves Word documents as EPUB through HTML save options.
 */
using ZenbeMex;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using Saving = ZenbeMex.Saving;

internal sealed class WordToEpubConverter : ImageConverterBase<Document, Saving.HtmlSaveOptions>
{
    public WordToEpubConverter(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    /// <summary>
    /// Both arguments are ignored. Each call returns fresh options that inline images as base64,
    /// embed CSS, export document properties and split content at page breaks.
    /// </summary>
    public override Saving.HtmlSaveOptions CreateSaveOptions(Document value, ConvertOptions convertOptions)
    {
        return new Saving.HtmlSaveOptions
        {
            ExportImagesAsBase64 = true,
            SaveFormat = SaveFormat.Epub,
            CssStyleSheetType = Saving.CssStyleSheetType.Embedded,
            ExportDocumentProperties = true,
            DocumentSplitCriteria = Saving.DocumentSplitCriteria.PageBreak,
        };
    }
}
