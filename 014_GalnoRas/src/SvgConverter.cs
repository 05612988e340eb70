/*
 * Saves a CAD source document as SVG or SVGZ. It creates SVG options, fills them from the document
 * and the load and convert options, then saves. For an SVGZ target it gzips the written output.
 * Single-page output is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZenviNor.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class SvgConverter :
    ConverterBase<EldeTixSource, PageDescriptionLanguageConvertOptions>
{
    public SvgConverter(ConversionRequest request) : base(request) { }

    /// <summary>
    /// Every type CadSourceLoader can load is paired with both Svg and Svgz.
    /// </summary>
    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<EldeTixSource, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(CadSourceLoader.CanLoad,
            new FileType[] {
                PageDescriptionLanguageFileType.Svg,
                PageDescriptionLanguageFileType.Svgz
            });

    protected override void WriteOutput(EldeTixSource versionedFile, Stream outStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Create svg options
        SvgOptions saveOptions = new SvgOptions();

        // The options must be filled before Save, because Save reads them.
        CadRasterizationHelper.ExtractFileBinaryData(saveOptions, versionedFile.GetDocument(), versionedFile.GetLoadOptions(), GetConvertOptions());

        // Save converted file to the output stream
        versionedFile.GetDocument().Save(outStream, saveOptions);
        
        // Applies gzip compression
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            // Compression runs on the output stream after the SVG is written, and only when the
            // requested format is Svgz.
            GzipExtensions.CompressGzip(outStream);
        }
    }

    protected override void WritePage(EldeTixSource versionedFile, Stream outStream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Every per-page request throws, so this converter produces whole-document output only.
        throw new NotSupportedException(ResourceStrings.Get(1061102569));
    }
}
