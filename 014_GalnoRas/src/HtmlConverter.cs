/*
 * Writes spreadsheets as single-file HTML with Base64-embedded images and with hidden sheets left
 * out. A whole-document save rejects workbooks in which more than one sheet passes the save
 * filter. A page save copies the requested sheet into a new one-sheet workbook when more than one
 * sheet passes the page filter. Both filters are created on first use and cached in static fields
 * of the nested holder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class HtmlConverter : ConverterBase<WorksheetTransformerBase, WebConvertOptions>
{
    public HtmlConverter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(FileType.GetAll<SpreadsheetFileType>(), new FileType[] { WebFileType.Htm, WebFileType.Html });

    protected override void WriteOutput(WorksheetTransformerBase context, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        // The delegate is built on first use and stored, so later calls reuse it; concurrent first
        // calls may each assign a delegate over the same method.
        Func<Worksheet, bool> filter = WorksheetPredicates.SheetFilterForSave
            ?? (WorksheetPredicates.SheetFilterForSave = WorksheetPredicates.Instance.eqe);
        // Counts the sheets that eqe accepts; with two or more, whole-workbook output is refused.
        if (Enumerable.Count((IEnumerable<Worksheet>)context.GetDocument().Worksheets, filter) > 1)
        {
            throw new NotSupportedException(ResourceStrings.dgc(1061109637));
        }

        HtmlSaveOptions saveOptions = new HtmlSaveOptions();
        saveOptions.ExportImagesAsBase64 = true;
        saveOptions.ExportHiddenWorksheet = false;
        saveOptions.SaveAsSingleFile = true;
        context.GetDocument().Save(stream, saveOptions);
    }

    protected override void WritePage(WorksheetTransformerBase context, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        HtmlSaveOptions saveOptions = new HtmlSaveOptions();
        saveOptions.ExportHiddenWorksheet = false;
        saveOptions.ExportImagesAsBase64 = true;
        saveOptions.SaveAsSingleFile = true;

        Func<Worksheet, bool> filter = WorksheetPredicates.SheetFilterForPage
            ?? (WorksheetPredicates.SheetFilterForPage = WorksheetPredicates.Instance.eqf);
        // With more than one sheet passing eqf, only the requested sheet is written; with one or
        // none, the whole workbook is saved as it is.
        if (Enumerable.Count((IEnumerable<Worksheet>)context.GetDocument().Worksheets, filter) > 1)
        {
            using (Workbook singleSheet = DocumentLoader2.CreateSpreadsheet())
            {
                // The new workbook is emptied and then given exactly one sheet, so the copied
                // sheet is the only one that is saved.
                singleSheet.Worksheets.Clear();
                singleSheet.Worksheets.Add();
                // pageNumber is 1-based, so page 2 copies Worksheets[1]; the index runs over all
                // sheets, not only those that pass the filter.
                Worksheet source = context.GetDocument().Worksheets[pageNumber - 1];
                singleSheet.Worksheets[0].Copy(source);
                singleSheet.Save(stream, saveOptions);
            }
        }
        else
        {
            context.GetDocument().Save(stream, saveOptions);
        }
    }

    [Serializable]
    private sealed partial class WorksheetPredicates
    {
        /// <summary>
        /// Cached filter for whole-document saves, filled lazily from eqe.
        /// </summary>
        public static Func<Worksheet, bool> SheetFilterForSave;

        /// <summary>
        /// Cached filter for page saves, filled lazily from eqf.
        /// </summary>
        public static Func<Worksheet, bool> SheetFilterForPage;

        public static readonly WorksheetPredicates Instance = new WorksheetPredicates();
    }
}
