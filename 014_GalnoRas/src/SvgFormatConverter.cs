/*
 * Re-saves a loaded SVG document as SVG or as gzip-compressed SVGZ. The document is saved into a
 * ResourceCollector2, and its first collected stream is copied into the output. For an Svgz target
 * the output stream is compressed afterwards. Single-page output is not supported.
 */
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Converts formats of the PageDescriptionLanguage category.
/// </summary>
/// <seealso cref="Converter"/>
internal sealed class SvgFormatConverter : ConverterBase<SvgDocumentLoader, PageDescriptionLanguageConvertOptions>
{
    public SvgFormatConverter(ConversionRequest owner)
        : base(owner)
    {
    }

    /// <summary>
    /// The only targets are the two SVG forms, from any type SvgLoader can load.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = CreateSourceTargetPairs(SvgLoader.CanLoad,
                                    new FileType[] { PageDescriptionLanguageFileType.Svg,
                                        PageDescriptionLanguageFileType.Svgz });

    /// <summary>WriteOutput method implementation.</summary>
    protected override void WriteOutput(SvgDocumentLoader document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        SvgDocumentLoader inputDocument = document;

        using (var outputStreamProvider = new ResourceCollector2())
        {
            inputDocument.GetDocument().Save(outputStreamProvider);

            // Truncating first stops bytes already in the output stream from trailing after the
            // new document.
            outputStream.SetLength(0);

            //First stream is the output document itself
            Stream documentStream = outputStreamProvider.ResourceStreams[0].Item1;
            // Rewinds the collected stream before copying, because the save may leave its position
            // at the end.
            documentStream.Position = 0;
            documentStream.CopyTo(outputStream, StreamUtilities.GetBufferSize(documentStream));

            // Compression acts on the whole output stream after the plain SVG has been written, so
            // this step has to come last.
            if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
            {
                GzipExtensions.CompressGzip(outputStream);
            }
        }
    }

    protected override void WritePage(SvgDocumentLoader document, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException(ExceptionMessages.OutputFormatNotSupportMultiPage);
    }
}
