/*
 * Converts DjVu documents to image formats. A whole-document save accepts only Tif or Tiff and
 * writes an LZW RGBA TIFF with multi-page options attached. A page save has eos write the page to
 * the stream, then hands that stream to ImageConverter together with the requested options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SelneNo;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class TiffImageConverter : ConverterBase<DjvuDocumentLoader, ImageConvertOptions>
{
	public TiffImageConverter(ConversionRequest request) : base(request)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(DjVuImageLoader.CanLoad, new FileType[] { ImageFileType.Tiff, ImageFileType.Tif, ImageFileType.Jpeg, ImageFileType.Jpg, ImageFileType.Png, ImageFileType.Gif, ImageFileType.Bmp, ImageFileType.Ico, ImageFileType.Psd, ImageFileType.Webp, ImageFileType.Jp2, ImageFileType.Emf, ImageFileType.Wmf, ImageFileType.Jfif, ImageFileType.J2k });

	protected override void WriteOutput(DjvuDocumentLoader context, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
	{
        // Other targets listed in CanSaveTo, such as Png, are rejected here for whole-document
        // output, so they are reachable only through WritePage.
        if (GetConvertOptions().Format != ImageFileType.Tif && GetConvertOptions().Format != ImageFileType.Tiff)
        {
            throw new NotSupportedException(ResourceStrings.dgc(1061102064));
        }

        var multiPageOptions = new DjvuMultiPageOptions();
        // The multi-page options are attached with their default settings.
        ImageOptionsBase imageOptions = new TiffOptions(TiffExpectedFormat.TiffLzwRgba)
        {
            MultiPageOptions = multiPageOptions
        };

        context.GetDocument().Save(stream, imageOptions);
    }

    protected override void WritePage(DjvuDocumentLoader context, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
	{
		DjvuDocumentLoader ctx = context;
		// The page must be written before the conversion call, because ImageConverter works on the
		// same stream that eos has just filled.
		eos(ctx, pageNumber, stream);
        ImageConverter.ConvertImage(stream, GetConvertOptions());
    }
}
