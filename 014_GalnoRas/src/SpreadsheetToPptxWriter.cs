/*
 * Saves a loaded spreadsheet as one PPTX file. Writing a single page is not supported and throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// Spreadsheet to pptx writer.
/// </summary>
internal sealed class SpreadsheetToPptxWriter : ConverterBase<WorksheetTransformerBase, PresentationConvertOptions>
{
    public SpreadsheetToPptxWriter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<WorksheetTransformerBase, PresentationConvertOptions>.CreateSourceTargetPairs(
            FileType.GetAll<SpreadsheetFileType>(),
            new FileType[] { PresentationFileType.Pptx });

    protected override void WriteOutput(WorksheetTransformerBase document, Stream stream, CancellationToken token = default(CancellationToken))
    {
        var sourceDocument = document;
        var loadOptions = sourceDocument.LoadOptions as SpreadsheetLoadOptions;
        // Without spreadsheet load options, all columns go on one page per sheet and formula
        // errors are not ignored.
        var allColumnsInOnePagePerSheet = loadOptions?.AllColumnsInOnePagePerSheet ?? true;

        // Formulas are recalculated before saving so the written slides hold current values.
        sourceDocument.GetDocument().CalculateFormula(loadOptions?.IgnoreFormulaCalculationErrors ?? false);

        // Only the column layout flag is set; the other PPTX save options keep their defaults.
        var saveOptions = new Aspose.Cells.PptxSaveOptions { AllColumnsInOnePagePerSheet = allColumnsInOnePagePerSheet };
        sourceDocument.GetDocument().Save(stream, saveOptions);
    }

    protected override void WritePage(WorksheetTransformerBase document, Stream stream, int pageNumber, CancellationToken token = default(CancellationToken))
    {
        // Per-page output is refused, so callers must use the whole-document path.
        throw new NotSupportedException(ResourceStrings.GetString(1061108821));
    }
}
