/*
 * Renders a Visio diagram's pages into a new word-processing document and saves it as DOC or DOCX.
 * CreateBuilder sets the orientation and size from the diagram's first page before any page is
 * inserted. WriteOutput then inserts every page, and WritePage inserts only the requested one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZenbeMex;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using PrintPageOrientationValue = Aspose.Diagram.PrintPageOrientationValue;
using WordsSaveFormat = ZenbeMex.SaveFormat;

internal sealed partial class WordProcessingSaver : ConverterBase<DiagramDocument2, WordProcessingConvertOptions>
{
    public WordProcessingSaver(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(VisioConverterFactory.CanLoad, FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override void WriteOutput(DiagramDocument2 document, System.IO.Stream output, CancellationToken token = default)
    {
        var diagram = document;
        var word = DocumentLoader2.CreateWordDocument();
        var builder = CreateBuilder(diagram, word);

        // Pages are inserted in order, with a page break only between pages. For example, three
        // pages give two breaks and no trailing empty page.
        for (int i = 0; i < document.GetPageCount2(); i++)
        {
            this.InsertPage(diagram, builder, i);

            if (i < document.GetPageCount2() - 1)
            {
                builder.InsertBreak(BreakType.PageBreak);
            }
        }

        // Only a Doc target saves as DOC; every other format falls back to DOCX.
        WordsSaveFormat saveFormat =
            GetConvertOptions().Format == WordProcessingFileType.Doc
                ? WordsSaveFormat.Doc
                : WordsSaveFormat.Docx;
        word.Save(output, saveFormat);
    }

    protected override void WritePage(DiagramDocument2 document, System.IO.Stream output, int pageNumber, CancellationToken token = default)
    {
        var diagram = document;
        var word = DocumentLoader2.CreateWordDocument();
        var builder = CreateBuilder(diagram, word);
        // pageNumber is 1-based, so page 1 inserts diagram page 0. Page size and orientation still
        // come from the first diagram page.
        this.InsertPage(diagram, builder, pageNumber - 1);

        WordsSaveFormat saveFormat =
            GetConvertOptions().Format == WordProcessingFileType.Doc
                ? WordsSaveFormat.Doc
                : WordsSaveFormat.Docx;
        word.Save(output, saveFormat);
    }

    private static DocumentBuilder CreateBuilder(DiagramDocument2 diagram, Document wordDoc)
    {
        var builder = new DocumentBuilder(wordDoc);

        // Only the first diagram page sets up the layout, and that setup applies to every page
        // inserted afterwards.
        var page = diagram.GetDocument().Pages[0];
        var pageOrientation = page.PageSheet.PrintProps.PrintPageOrientation;
        // Any orientation other than landscape becomes portrait.
        builder.PageSetup.Orientation = pageOrientation.Value == PrintPageOrientationValue.Landscape
            ? Orientation.Landscape
            : Orientation.Portrait;

        // Each dimension is multiplied by 72 and rounded. For example, 8.5 becomes 612 and 11
        // becomes 792.
        float pageWidth = (float)Math.Round(page.PageSheet.PageProps.PageWidth.Value * 72);
        float pageHeight = (float)Math.Round(page.PageSheet.PageProps.PageHeight.Value * 72);
        builder.PageSetup.PageWidth = pageWidth;
        builder.PageSetup.PageHeight = pageHeight;

        return builder;
    }
}
