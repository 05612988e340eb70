/*
 * Writes bitmaps to a stream as TIFF through GDI+, mapping each CompressionType2 to its
 * EncoderValue. Write must run first, because it stores the compression, the image being saved and
 * the encoder parameters. AppendFrame and CommitFrames then reuse these, replacing the first
 * parameter's value before each SaveAdd. For CCITT3, CCITT4 and Rle, images that are not 1bpp
 * indexed are converted first. A converted main image is released on Dispose, while a converted
 * extra frame is released right after it is added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class TiffWriter2 : IDisposable {
	private bool disposed;
	/// <summary>
	/// Filled once in the static constructor. GetEncoderValue throws KeyNotFoundException for any
	/// value outside the five mapped here.
	/// </summary>
	private static readonly IDictionary<CompressionType2, EncoderValue> compressionMap;

	static TiffWriter2() {
		compressionMap = new Dictionary<CompressionType2, EncoderValue>();
		compressionMap.Add(CompressionType2.None, EncoderValue.CompressionNone);
		compressionMap.Add(CompressionType2.Lzw, EncoderValue.CompressionLZW);
		compressionMap.Add(CompressionType2.CCITT3, EncoderValue.CompressionCCITT3);
		compressionMap.Add(CompressionType2.CCITT4, EncoderValue.CompressionCCITT4);
		compressionMap.Add(CompressionType2.Rle, EncoderValue.CompressionRle);
	}


	public void Dispose() {
		Dispose3(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The disposed flag makes repeat calls do nothing. Only a converted copy is disposed here,
	/// never the bitmap the caller passed to Write.
	/// </summary>
	protected void Dispose3(bool disposing) {
		if (disposed) return;

		if (ownsImage && image != null) {
			image.Dispose();
			image = null;
		}

		disposed = true;
	}

	private CompressionType2 compression;
	private Image image;
	private EncoderParameters encoderParameters;
	private bool ownsImage;

	public void Write(Bitmap bitmap, Stream stream, CompressionType2 compressionType, bool multiFrame) {
		compression = compressionType;
		image = ConvertForCompression(bitmap, compressionType);
		var codec = CodecLocator.gggm(ImageFormat.Tiff);
		encoderParameters = CreateEncoderParameters(compressionType, multiFrame);
		// Set before Save, by comparing references, so a converted copy is still released by
		// Dispose if Save throws.
		ownsImage = image != bitmap;
		image.Save(stream, codec, encoderParameters);
	}

	public void AppendFrame(IImageSource source) {
		var bitmap = source.cqcz();
		var frame = ConvertForCompression(bitmap, compression);
		// The new parameter keeps the encoder of the first parameter, which is SaveFlag when Write
		// was called with multiFrame.
		encoderParameters.Param[0] = new EncoderParameter(encoderParameters.Param[0].Encoder, unchecked((long)0x00000017L));
		try {
			image.SaveAdd(frame, encoderParameters);
		} finally {
			// Only a converted copy is disposed here; the bitmap returned by cqcz is left to its
			// owner.
			if (frame != bitmap) frame.Dispose();
		}
	}

	public void CommitFrames() {
		encoderParameters.Param[0] = new EncoderParameter(encoderParameters.Param[0].Encoder, unchecked((long)0x00000014L));
		image.SaveAdd(encoderParameters);
	}

	private static Bitmap ConvertForCompression(Bitmap bitmap, CompressionType2 compressionType) {
		switch (compressionType) {
		case CompressionType2.CCITT3:
		case CompressionType2.CCITT4:
		case CompressionType2.Rle:
			// None and Lzw, and bitmaps already in Format1bppIndexed, come back as the same
			// reference. Write and AppendFrame rely on that reference check to decide ownership.
			if (bitmap.PixelFormat != PixelFormat.Format1bppIndexed)
				bitmap = new PixelConverter().ftwk(bitmap);
			break;
		}
		return bitmap;
	}

	private static EncoderParameters CreateEncoderParameters(CompressionType2 compressionType, bool multiFrame) {
		var compressionParameter = new EncoderParameter(Encoder.Compression, (long)(int)GetEncoderValue(compressionType));
		// In multi-frame mode SaveFlag sits at index 0, so the frame methods can swap its value.
		// Single-frame mode holds only the compression parameter.
		if (multiFrame) {
			var parameters = new EncoderParameters(2);
			parameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, unchecked((long)0x00000012L));
			parameters.Param[1] = compressionParameter;
			return parameters;
		}
		var single = new EncoderParameters();
		single.Param[0] = compressionParameter;
		return single;
	}

	private static EncoderValue GetEncoderValue(CompressionType2 compressionType) { return compressionMap[compressionType]; }
}
