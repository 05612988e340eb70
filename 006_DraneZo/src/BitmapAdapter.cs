/*
 * Wraps a Bitmap together with an opacity byte, an options value and a cropped flag. An instance
 * is built either from a BitmapSource, which is converted with ToBitmap, or from an existing
 * Bitmap through the private constructor that Clone uses. Dispose releases the bitmap and nulls
 * the field, so a second Dispose does nothing.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed partial class BitmapAdapter : IDisposable, IImageSource<Bitmap>, IImageHandle
{
	[SpecialName]
	public Bitmap get_Bitmap()
	{
		return bitmap;
	}

	[SpecialName]
	public byte get_Opacity()
	{
		return opacity;
	}

	[SpecialName]
	public void set_Opacity(byte value)
	{
		opacity = value;
	}

	public ImageOptions GetOptions()
	{
		return options;
	}

	public IImageHandle Clone()
	{
		// The clone receives the same Bitmap reference, so disposing either adapter disposes the
		// bitmap both hold. Only the options and the cropped flag carry over; opacity goes back to
		// 255 because the constructor resets it.
		return new BitmapAdapter(bitmap, options, IsCropped());
	}

	public void Dispose()
	{
		bitmap?.Dispose();
		bitmap = null;
	}

	private BitmapAdapter(Bitmap image, ImageOptions imageOptions, bool isCropped = false)
	{
		// Opacity starts fully opaque (255) on both construction paths.
		opacity = byte.MaxValue;
		if (image == null)
		{
			throw new ArgumentNullException(StringTable.Get(618971442));
		}
		bitmap = image;
		options = imageOptions;
		cropped = isCropped;
	}

	public BitmapAdapter(BitmapSource source, ImageOptions imageOptions, bool isCropped = false)
	{
		opacity = byte.MaxValue;
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.Get(618971405));
		}
		bitmap = source.ToBitmap();
		options = imageOptions;
		cropped = isCropped;
	}

	public bool IsCropped()
	{
		return cropped;
	}
}
