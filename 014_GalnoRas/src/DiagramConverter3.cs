/*
 * Converts loaded diagrams to the DiagramFileType targets. For either the whole document or one
 * page, DiagramMasterPages first builds a diagram; save options are then derived from that
 * diagram, and the diagram is saved to the stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Diagram.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class DiagramConverter3 : ConverterBase<DiagramDocument, DiagramConvertOptions>
{
    public DiagramConverter3(ConversionRequest transmitter)
        : base(transmitter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        VisioConverterSettings.CanLoad, FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedTargetTypes));

    protected override void WriteOutput(DiagramDocument source, Stream stream, CancellationToken _ = default)
    {
        Aspose.Diagram.Diagram diagram = DiagramMasterPages.CreateMasterPages(source.GetDocument());
        // The options come from the built diagram, not from the source document.
        DiagramSaveOptions saveOptions = GetSaveOptions(diagram);
        diagram.Save(stream, saveOptions);
    }

    protected override void WritePage(DiagramDocument source, Stream stream, int pageNumber, CancellationToken _ = default)
    {
        // pageNumber counts from 1 while CreateMasterPage takes a 0-based index, so page 1 maps to
        // 0.
        Aspose.Diagram.Diagram diagram = DiagramMasterPages.CreateMasterPage(source.GetDocument(), pageNumber - 1);
        DiagramSaveOptions saveOptions = GetSaveOptions(diagram);
        diagram.Save(stream, saveOptions);
    }
}
