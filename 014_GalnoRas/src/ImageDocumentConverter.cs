/*
 * Renders word-processing, markdown, text-log and image-loaded documents to image formats.
 * WriteOutput saves the whole document and WritePage saves a single 1-based page, both using save
 * options built by gun. After saving, both methods gzip the output when the target is EMZ and then
 * pass it to ImageConverter.ConvertImage with the same convert options. A document with more than
 * one page can be written whole only to TIFF or TIF, because other formats are rejected before
 * anything is saved.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using ZenbeMex.Saving;


#nullable enable
internal sealed partial class ImageDocumentConverter : ConverterBase<WordsDocumentWrapper, ImageConvertOptions>
{
	public ImageDocumentConverter(ConversionRequest settings)
		: base(settings)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(WordDocumentConverter2.CanLoad.Concat(MarkdownLoader.CanLoad).Concat(TextLogConverter.CanLoad)
		.Concat(ImageLoadFormats.CanLoad),
		new FileType[20]
		{
			ImageFileType.Tiff,
			ImageFileType.Tif,
			ImageFileType.Jpeg,
			ImageFileType.Jpg,
			ImageFileType.Png,
			ImageFileType.Gif,
			ImageFileType.Bmp,
			ImageFileType.Ico,
			ImageFileType.Psd,
			ImageFileType.Webp,
			ImageFileType.Jp2,
			ImageFileType.Emf,
			ImageFileType.Wmf,
			ImageFileType.Dcm,
			ImageFileType.Dicom,
			ImageFileType.Emz,
			ImageFileType.Wmz,
			ImageFileType.Tga,
			ImageFileType.Jfif,
			ImageFileType.J2k
		});

	protected override void WriteOutput(WordsDocumentWrapper file, Stream output, CancellationToken cancellationToken = default(CancellationToken))
	{
		// For example, a three-page document converted whole to PNG throws here, while a one-page
		// document, or any document going to TIF or TIFF, continues.
		if (GetConvertOptions().Format != ImageFileType.Tif && GetConvertOptions().Format != ImageFileType.Tiff && file.GetPageCount2() > 1)
		{
			throw new NotSupportedException(ResourceStrings.dgc(1061102064));
		}

		WordsDocumentWrapper obj = file;
		ImageSaveOptions val = gun(obj.GetDocument());
		obj.GetDocument().Save(output, val);
		// The gzip step runs on the output after Save and before ConvertImage, so ConvertImage
		// receives the compressed stream when the target is EMZ.
		if (GetConvertOptions().Format == ImageFileType.Emz)
		{
			GzipExtensions.CompressGzip(output);
		}

		ImageConverter.ConvertImage(output, GetConvertOptions());
	}

	protected override void WritePage(WordsDocumentWrapper file, Stream output, int page, CancellationToken cancellationToken = default(CancellationToken))
	{
		WordsDocumentWrapper obj = file;
		ImageSaveOptions val = gun(obj.GetDocument());
		// The page argument is 1-based and PageSet takes a 0-based index, so page 1 renders index
		// 0 and page 3 renders index 2.
		val.PageSet = new PageSet(page - 1);
		obj.GetDocument().Save(output, val);
		if (GetConvertOptions().Format == ImageFileType.Emz)
		{
			GzipExtensions.CompressGzip(output);
		}

		ImageConverter.ConvertImage(output, GetConvertOptions());
	}
}
