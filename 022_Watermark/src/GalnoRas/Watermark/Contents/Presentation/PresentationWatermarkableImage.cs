/*
 * Wraps a presentation image so the watermarking base class can read and replace its binary data.
 * Reads and writes go straight to the held IPPImage, and both first check that an image is
 * attached, so setting it to null makes later access fail.
 */
using Aspose.Slides;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using System;

namespace GalnoRas.Watermark.Contents.Presentation;

public class PresentationWatermarkableImage : WatermarkableImage
{
	private IPPImage pptImage;

	private byte[] imageBytes;

	internal PresentationWatermarkableImage(PresentationContent content, IPPImage image)
		: base(content)
	{
		pptImage = image;
	}

	internal IPPImage GetPptImage()
	{
		return pptImage;
	}

	/// <summary>
	/// Assigning a non-null image drops any cached byte array, so old bytes are not kept alongside
	/// the new image.
	/// </summary>
	internal void SetPptImage(IPPImage image)
	{
		pptImage = image;
		if (pptImage != null)
		{
			SetImageBytes(null);
		}
	}

	internal byte[] GetImageBytes()
	{
		return imageBytes;
	}

	private void SetImageBytes(byte[] bytes)
	{
		imageBytes = bytes;
	}

	internal override void WriteImageBytes(byte[] value)
	{
		EnsureAttached();
		pptImage.ReplaceImage(value);
	}

	internal override byte[] ReadImageBytes()
	{
		EnsureAttached();
		return pptImage.BinaryData;
	}

	/// <summary>
	/// Logs through the settings only when settings exist, then throws DetachedImageException
	/// either way.
	/// </summary>
	private void EnsureAttached()
	{
		if (pptImage == null)
		{
			DetachedImageException ex = new DetachedImageException();
			WatermarkerSettings watermarkerSettings = GetSettings();
			watermarkerSettings?.LogError(ex, StringLookup.Get(1145196884), Array.Empty<object>());
			throw ex;
		}
	}
}
