/*
 * Presents a source image as a fixed-size surface with 32 bits per pixel. The constructor stores
 * the size and then builds a writer from the source. Pixel writes and refreshes are forwarded to
 * that writer, so neither can work before construction succeeds.
 */
using System;

internal sealed class ImageSurface : ImageSourceBase
{
	private int width;

	private int height;

	private PixelWriter writer;

	internal ImageSurface(ImageSourceBase source, int width, int height)
	{
		this.width = width;
		this.height = height;
		this.Initialize(source);
	}

	private void Initialize(ImageSourceBase source)
	{
		PixelWriter pixelWriter = null;
		try
		{
			PixelEncoder encoder = new PixelEncoder(width, height, dxwh());
			pixelWriter = encoder;
			pixelWriter = encoder.bhlo(source);
			writer = pixelWriter;
			fdev(writer);
			if (source != null)
			{
				OnSourceAttached(source);
			}
		}
		catch
		{
			// pixelWriter holds the encoder until bhlo returns, so a failure disposes the encoder
			// or bhlo's result if it is disposable, then rethrows the original exception.
			IDisposable disposable = pixelWriter as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			throw;
		}
	}

	public override int Width()
	{
		return this.width;
	}

	public override int Height()
	{
		return this.height;
	}

	public override int BitsPerPixel()
	{
		return 32;
	}

	protected override void WritePixels(CmykTile tile, int[] pixels)
	{
		this.writer.bhlp(tile, pixels);
	}

	protected override void Refresh(DeltaTable previous, DeltaTable current)
	{
		// The writer gets the current table before the base class handles the change.
		this.writer.anrl(current);
		base.Refresh(previous, current);
	}

	private void OnSourceAttached(ImagingTypes source)
	{
	}
}
