/*
 * Saves a loaded diagram as XPS, either the whole document or a single page. Both paths build save
 * options from the diagram through GetXpsSaveOptions and write straight to the given stream.
 * CanSaveTo pairs the types listed in the Visio factory's CanLoad with XPS as the target.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Aspose.Diagram.Saving;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// <see cref="Aspose.Diagram.Diagram"/> writer.
/// </summary>
internal sealed partial class DiagramXpsWriter : ConverterBase<DiagramDocument2, PageDescriptionLanguageConvertOptions>
{
    public DiagramXpsWriter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<DiagramDocument2, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(
            VisioConverterFactory.CanLoad,
            new FileType[] { PageDescriptionLanguageFileType.Xps });

    /// <inheritdoc/>
    protected override void WriteOutput(DiagramDocument2 document, Stream stream, CancellationToken token = default(CancellationToken))
    {
        var destinationDocument = document;
        destinationDocument.GetDocument().Save(stream, GetXpsSaveOptions(destinationDocument.GetDocument()));
    }

    /// <inheritdoc/>
    protected override void WritePage(DiagramDocument2 document, Stream stream, int pageNumber, CancellationToken token = default(CancellationToken))
    {
        var destinationDocument = document;
        var xpsSaveOptions = GetXpsSaveOptions(destinationDocument.GetDocument());
        // pageNumber is 1-based and PageIndex is 0-based, so page 3 becomes index 2. PageCount of
        // 1 limits the output to that one page.
        xpsSaveOptions.PageIndex = pageNumber - 1;
        xpsSaveOptions.PageCount = 1;

        destinationDocument.GetDocument().Save(stream, xpsSaveOptions);
    }
}
