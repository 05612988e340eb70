/*
 * Writes a presentation as a single SVG or SVGZ image and refuses presentations that have more
 * than one page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class SvgSlideConverter : ConverterBase<ProtectedPresentationLoader, PageDescriptionLanguageConvertOptions>
{
    public SvgSlideConverter(ConversionRequest factory)
        : base(factory)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
    CreateSourceTargetPairs(
        PresentationFileSet.CanLoad,
        new FileType[]
        {
            PageDescriptionLanguageFileType.Svg,
            PageDescriptionLanguageFileType.Svgz
        });

    protected override void WriteOutput(ProtectedPresentationLoader doc, Stream stream, CancellationToken cancellationToken = default)
    {
        if (doc.GetPageCount2() > 1)
        {
            // Only a one-page source is handled; two or more slides throw NotSupportedException
            // before anything is written.
            throw new NotSupportedException(ResourceStrings.GetString(1061107750));
        }

        WritePage(doc, stream, 1, cancellationToken);
    }

    protected override void WritePage(ProtectedPresentationLoader source, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        // Page numbers start at 1, so page 1 reads Slides[0].
        source.GetDocument().Slides[pageNumber - 1].WriteAsSvg(stream);
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            // For SVGZ, the stream that has already been written is then passed to
            // GzipExtensions.CompressGzip.
            GzipExtensions.CompressGzip(stream);
        }
    }
}
