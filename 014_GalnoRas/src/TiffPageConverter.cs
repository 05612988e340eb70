/*
 * Converts single pages of images from the listed loaders to SVG or SVGZ. Only TIFF and TIF
 * sources can be split into pages, and WritePage rejects any other format with
 * NotSupportedException before touching the document. For a TIFF, the frame for the requested
 * 1-based page is saved on its own using options built by gvb.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelneNo.FileFormats.Tiff;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Linq;
using System.Threading;


#nullable enable
internal sealed partial class TiffPageConverter : ConverterBase<FrameCountingImage, PageDescriptionLanguageConvertOptions>
{
	public TiffPageConverter(ConversionRequest settings)
		: base(settings)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(FontAwareImageConverter.CanLoad.Concat(EpsLoaderFactory.CanLoad).Concat(HeicImageLoader.CanLoad)
		.Concat(IcoLoadHandler.CanLoad),
		new FileType[2]
		{
			PageDescriptionLanguageFileType.Svg,
			PageDescriptionLanguageFileType.Svgz
		});

	protected override void WritePage(FrameCountingImage file, Stream output, int page, CancellationToken cancellationToken = default(CancellationToken))
	{
		// Format is compared with object.Equals against both spellings, so either TIFF or TIF
		// passes and every other format throws.
		if (!object.Equals(file.Format, ImageFileType.Tiff) && !object.Equals(file.Format, ImageFileType.Tif))
		{
			throw new NotSupportedException(ResourceStrings.dgc(1061102998));
		}

		// Page 1 maps to Frames[0] and page n to Frames[n - 1]. A page outside 1 to the frame
		// count fails on the index.
		FrameCountingImage obj = file;
		((TiffImage)obj.GetDocument()).Frames[page - 1].Save(output, gvb(obj.GetDocument()));
	}
}
