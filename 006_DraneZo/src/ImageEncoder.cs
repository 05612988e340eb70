/*
 * Constructing an ImageEncoder loads the source from a path or a stream and converts it right
 * away. The private constructor fixes the filter type before Initialize runs. Only a RasterImage
 * source is accepted: any other source is disposed and an Exception is thrown. A failed conversion
 * disposes the source and any partly built image, then rethrows. CanLoad lets callers test a
 * stream first, and Save3 writes the converted image.
 */
using System;
using System.IO;
using SelneNo;
using SelneNo.FileFormats.Jpeg;
using SelneNo.FileFormats.Jpeg2000;
using DraneZo;

/// <summary>
/// Loads an image and re-encodes it as JPEG or JPEG 2000 according to the filter type. Dispose
/// releases the re-encoded image and then the loaded source.
/// </summary>
internal sealed class ImageEncoder : IDisposable
{
	private RasterImage image;

	private RasterImage loadedImage;

	/// <summary>
	/// This Jpeg initializer is always overwritten, because every public constructor chains to the
	/// private one that assigns filterType.
	/// </summary>
	private readonly ImageFilterType filterType = ImageFilterType.Jpeg;

	private ImageEncoder(ImageFilterType filterType)
	{
		this.filterType = filterType;
	}

	public ImageEncoder(string path, ImageFilterType filterType)
		: this(filterType)
	{
		Initialize(SelneNo.Image.Load(path));
	}

	public ImageEncoder(Stream stream, ImageFilterType filterType)
		: this(filterType)
	{
		Initialize(SelneNo.Image.Load(stream));
	}

	public ImageFilterType FilterType()
	{
		return filterType;
	}

	public JpegImage GetJpegImage()
	{
		return image as JpegImage;
	}

	public void SetJpegImage(JpegImage value)
	{
		image = value;
	}

	public Jpeg2000Image GetJpeg2000Image()
	{
		return image as Jpeg2000Image;
	}

	public void SetJpeg2000Image(Jpeg2000Image value)
	{
		image = value;
	}

	public static bool CanLoad(Stream stream, ImageFilterType filterType)
	{
		// Only Jpeg2000 probes the stream with Jpeg2000LoadOptions; every other filter type uses
		// the default probe.
		if (filterType == ImageFilterType.Jpeg2000)
		{
			return SelneNo.Image.CanLoad(stream, new SelneNo.ImageLoadOptions.Jpeg2000LoadOptions());
		}
		return SelneNo.Image.CanLoad(stream);
	}

	public void Save3(Stream stream)
	{
		image.Save(stream);
	}

	private void Initialize(SelneNo.Image source)
	{
		TraceReporter.SendSimpleRecord(source);
		if (source is RasterImage)
		{
			RasterImage rasterImage = (RasterImage)source;
			try
			{
				// Any filter type other than Jpeg, not only Jpeg2000, produces a Jpeg2000Image.
				if (filterType == ImageFilterType.Jpeg)
				{
					image = new JpegImage(rasterImage);
				}
				else
				{
					image = new Jpeg2000Image(rasterImage);
				}
				TraceReporter.SendSimpleRecord(image);
				// loadedImage is set only after conversion succeeds, so Dispose releases the
				// source only for a fully built encoder.
				loadedImage = rasterImage;
				return;
			}
			catch (Exception)
			{
				rasterImage.Dispose();
				if (image != null)
				{
					image.Dispose();
				}
				throw;
			}
		}
		// A non-raster source is released here, since no field keeps a reference to it.
		source.Dispose();
		throw new Exception(StringTable5.Lookup(-844354817));
	}

	public void Dispose()
	{
		if (image != null)
		{
			image.Dispose();
		}
		if (loadedImage != null)
		{
			loadedImage.Dispose();
		}
	}
}
