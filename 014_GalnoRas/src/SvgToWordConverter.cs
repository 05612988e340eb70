/*
 * Converts SVG input into word-processing formats by placing the SVG as a single image in a new
 * document. The original SVG source stream, not a parsed tree, is inserted at the margin origin
 * with no text wrapping. The document is then saved to the output using options chosen by
 * GetSaveOptions for that document. Converting a single page is not supported.
 */
using Aspose.Svg;

using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Saving;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.IO;
using System.Threading;

internal sealed partial class SvgToWordConverter : ConverterBase<SvgDocumentLoader, GalnoRas.Conversion.Options.Convert.WordProcessingConvertOptions>
{
    public SvgToWordConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Sources are the types SvgLoader.CanLoad lists; targets are the word-processing types
    /// GetFromArray yields for WordProcessingFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<SvgDocumentLoader, GalnoRas.Conversion.Options.Convert.WordProcessingConvertOptions>.CreateSourceTargetPairs(SvgLoader.CanLoad, GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));
    protected override void WriteOutput(SvgDocumentLoader source, global::System.IO.Stream output, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
    {
        SvgDocumentLoader svgDocument = source;
        ZenbeMex.Document wordDocument = DocumentLoader2.CreateWordDocument();
        ZenbeMex.DocumentBuilder builder = new ZenbeMex.DocumentBuilder(wordDocument);
        // Inserts the raw source stream at offset 0,0 relative to the horizontal and vertical
        // margins; the -1 width and height are passed to InsertImage unchanged.
        builder.InsertImage((Stream)((LoadedDocument<SVGDocument>)svgDocument).GetSourceStream(), ZenbeMex.Drawing.RelativeHorizontalPosition.Margin, 0.0, ZenbeMex.Drawing.RelativeVerticalPosition.Margin, 0.0, -1.0, -1.0, ZenbeMex.Drawing.WrapType.None);
        ZenbeMex.Saving.SaveOptions saveOptions = GetSaveOptions(wordDocument);
        wordDocument.Save(output, saveOptions);
    }

    protected override void WritePage(SvgDocumentLoader source, global::System.IO.Stream output, global::System.Int32 pageNumber, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
    {
        // Every call throws NotSupportedException, so callers must go through WriteOutput for the
        // whole document.
        throw new global::System.NotSupportedException(ResourceStrings.GetString(1061109115));
    }
}
