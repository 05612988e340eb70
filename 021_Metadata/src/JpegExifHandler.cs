/*
 * Reads, writes and removes the EXIF block of a JPEG held in the shared active stream, which is
 * opened as big-endian with UTF-8 text. Each public method rewinds to 0 and loads a fresh image
 * through ImageLoader, casting coh's result to JpegImage, so no image state is kept between calls.
 * ExifPackageConverter translates in both directions.
 */
using System.IO;
using System.Text;
using SelneNo;
using SelneNo.Exif;
using SelneNo.FileFormats.Jpeg;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Exif;

#region Class JpegExifHandler

/// <summary>
/// Manages the <see cref="GalnoRas.Metadata.Formats.Image.JpegPackage"/>.
/// </summary>
internal sealed class JpegExifHandler : BinaryStreamBase, ExifSource
{

	private readonly ExifPackageConverter _jpegExifPackageManager;


	public JpegExifHandler(Stream stream)
		: base(stream, Encoding.UTF8, ByteOrder.BigEndian)
	{
		_jpegExifPackageManager = new ExifPackageConverter();
	}

	public bool HasExif()
	{
		bool result;
		ActiveStream().Seek(0, SeekOrigin.Begin);
		using (ImageLoader loader = new ImageLoader(ActiveStream()))
		{
			result = ((JpegImage)loader.coh()).ExifData != null;
		}
		return result;
	}

	public ExifPackage GetExifPackage()
	{
		ExifPackage result;
		ActiveStream().Seek(0, SeekOrigin.Begin);
		using (ImageLoader loader = new ImageLoader(ActiveStream()))
		{
			JpegImage jpeg = (JpegImage)loader.coh();
			result = _jpegExifPackageManager.ToPackage(jpeg.ExifData);
		}
		return result;
	}

	/// <summary>
	/// Returns null when there is no EXIF block or it holds no thumbnail; otherwise it returns the
	/// thumbnail's saved bytes.
	/// </summary>
	public byte[] GetExifThumbnail()
	{
		ActiveStream().Seek(0, SeekOrigin.Begin);
		using (ImageLoader loader = new ImageLoader(ActiveStream()))
		{
			var exifData = ((JpegImage)loader.coh()).ExifData;
			if (exifData != null)
			{
				RasterImage thumbnail = exifData.Thumbnail;
				if (thumbnail != null)
				{
					using (MemoryStream stream = new MemoryStream())
					{
						thumbnail.Save(stream);
						return stream.ToArray();
					}
				}
			}
		}
		return null;
	}

	public void SetExifPackage(ExifPackage metadataPackage)
	{
		ArgumentGuard.ThrowIfNull(metadataPackage, nameof(metadataPackage));

		SaveExifData(metadataPackage);
	}

	public void RemoveExifPackage()
	{
		SaveExifData(null);
	}

	/// <summary>
	/// A null package means removal. Otherwise a new JpegExifData is filled from the package and
	/// replaces the old block wholesale before the image is saved.
	/// </summary>
	void SaveExifData(ExifPackage exifPackage)
	{
		ActiveStream().Seek(0, SeekOrigin.Begin);

		using (ImageLoader loader = new ImageLoader(ActiveStream()))
		{
			JpegImage jpeg = (JpegImage)loader.coh();
			JpegExifData exifData;
			if (exifPackage != null)
			{
				exifData = new JpegExifData();
				_jpegExifPackageManager.PopulateExifData(exifPackage, exifData);
			}
			else
			{
				exifData = null;
				// There is nothing to remove, so the method returns before Save and the stream is
				// not rewritten.
				if (jpeg.ExifData == null)
					return;
			}

			jpeg.ExifData = exifData;
			jpeg.Save();
		}
	}
}

#endregion // Class JpegExifHandler
