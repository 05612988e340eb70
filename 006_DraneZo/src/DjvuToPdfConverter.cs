/*
 * Converts a DjVu stream to PDF by loading it as a DjVu image, passing it to
 * XorEncodedRecord.SubmitDefault and saving it with default PDF options into a new MemoryStream.
 */
using DraneZo;
using System;
using System.Collections.Concurrent;
using System.IO;
internal static class DjvuToPdfConverter
{
	internal static Stream ConvertToPdf(Stream input, DjvuLoadOptions options)
	{
		Stream result = default(Stream);
		SelneNo.FileFormats.Djvu.DjvuImage djvuImage = new SelneNo.FileFormats.Djvu.DjvuImage(input);
		// The image is disposed even if saving throws, but the returned stream stays open.
		try
		{
			XorEncodedRecord.SubmitDefault(djvuImage);
			MemoryStream memoryStream = new MemoryStream();
			result = memoryStream;
			djvuImage.Save(result, new SelneNo.ImageOptions.PdfOptions());
		}
		finally
		{
			((IDisposable)djvuImage).Dispose();
		}
		return result;
	}
}
