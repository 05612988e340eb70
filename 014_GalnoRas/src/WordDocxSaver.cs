using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Threading;
using System.IO;
using Aspose.Cells;

internal sealed class WordDocxSaver : ConverterBase<WorksheetTransformerBase, WordProcessingConvertOptions>
{
    public WordDocxSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(FileType.GetAll<SpreadsheetFileType>(),
                new[]
                {
                    WordProcessingFileType.Docx
                });
    /// <summary>
    /// Without spreadsheet load options, all columns of a sheet go on one page and formula errors
    /// are not ignored. Formulas are recalculated before saving so the document shows current
    /// values.
    /// </summary>
    protected override void WriteOutput(WorksheetTransformerBase document, Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var loadOptions = document.LoadOptions as SpreadsheetLoadOptions;

        bool allColumnsInOnePagePerSheet = loadOptions?.AllColumnsInOnePagePerSheet ?? true;
        document.GetDocument().CalculateFormula(loadOptions?.IgnoreFormulaCalculationErrors ?? false);
        var saveOptions = new DocxSaveOptions
        {
            AllColumnsInOnePagePerSheet = allColumnsInOnePagePerSheet
        };
        document.GetDocument().Save(outputStream, saveOptions);
    }

    /// <summary>
    /// Docx output is produced only as a whole document; saving a single page always throws.
    /// </summary>
    protected override void WritePage(WorksheetTransformerBase document, Stream outputStream, int index, CancellationToken cancellationToken = default(CancellationToken))
    {
        throw new NotSupportedException(CoreMessages.PageSavingNotSupported);
    }
}
