/*
 * Converts a loaded diagram into a presentation. It builds master pages from the diagram, turns
 * each page into a slide on a stripped-down presentation and saves the result as Pptx. WriteOutput
 * handles the whole document and WritePage a single page. Both start from LoadPowerPointStructure,
 * so converted slides are added to an empty deck.
 */
using Aspose.Diagram;
using Aspose.Slides;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using System.Threading;

/// <summary>Converts diagram formats to presentations.</summary>
/// <seealso cref="Converter" />
internal sealed partial class DiagramPresentationConverter2 : ConverterBase<DiagramDocument, PresentationConvertOptions>
{
    /// <summary> Initializes a new instance of the <see cref="DiagramPresentationConverter2" /> class.</summary>
    public DiagramPresentationConverter2(ConversionRequest owner)
        : base(owner)
    {
    }

    /// <summary>
    /// Pairs each type the Visio converter settings can load with each of the ten presentation
    /// formats listed.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(VisioConverterSettings.CanLoad, new FileType[] { PresentationFileType.Ppt, PresentationFileType.Pps, PresentationFileType.Pptx, PresentationFileType.Ppsx, PresentationFileType.Odp, PresentationFileType.Otp, PresentationFileType.Potx, PresentationFileType.Potm, PresentationFileType.Pptm, PresentationFileType.Ppsm });

    protected override void WriteOutput(DiagramDocument input, Stream outputStream, CancellationToken cancellationToken = default)
    {
        var source = DiagramMasterPages.CreateMasterPages(input.GetDocument());
        using (var presentation = LoadPowerPointStructure())
        {
            for (int i = 0; i < source.Pages.Count; i++)
            {
                ConvertDiagramPageToPPTSlide(source, presentation, i);
            }
            presentation.Save(outputStream, Aspose.Slides.Export.SaveFormat.Pptx);
        }
    }

    protected override void WritePage(DiagramDocument input, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        // pageNumber is one-based, so page 2 asks for diagram page index 1; the slide conversion
        // then uses index 0 of the returned source.
        var source = DiagramMasterPages.CreateMasterPage(input.GetDocument(), pageNumber - 1);
        using (var presentation = LoadPowerPointStructure())
        {
            ConvertDiagramPageToPPTSlide(source, presentation, 0);
            presentation.Save(outputStream, Aspose.Slides.Export.SaveFormat.Pptx);
        }
    }

    /// <summary>Loads the power point structure.</summary>
    private static Presentation LoadPowerPointStructure()
    {
        var presentation = DocumentLoader2.CreatePresentation();
        // Removing the initial slide and clearing the first layout's shapes leaves only converted
        // pages in the output, and the slide size is set to 1 by 1 without scaling existing
        // content.
        presentation.Slides.RemoveAt(0);
        presentation.LayoutSlides[0].Shapes.Clear();
        presentation.SlideSize.SetSize(1, 1, SlideSizeScaleType.DoNotScale);
        return presentation;
    }
}
