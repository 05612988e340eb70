/*
 * Reads and writes EXIF metadata in a TIFF stream by loading the whole image through ImageLoader
 * and converting between an ExifPackage and the image's ExifData and frame tags. Reading merges
 * the converted EXIF data with the frame tags that the collection accepts as readable. Writing and
 * removal share SaveExif. SaveExif reloads the image, replaces its ExifData, swaps the writable
 * frame tags, and rewrites the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelneNo.Exif;
using SelneNo.FileFormats.Tiff;
using SelneNo.ImageOptions;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Exif;

internal sealed class TiffExifHandler : BinaryStreamBase, ExifSource
{
	private readonly ExifPackageConverter exifConverter;

	private readonly TiffTagConverter tagConverter;

	private readonly MetadataCollection tagCollection;

	/// <summary>
	/// Byte order is detected from offset 0 of the stream before the base class is built.
	/// </summary>
	public TiffExifHandler(Stream a)
		: base(a, Encoding.UTF8, ByteOrderDetector2.DetectByteOrder(a, 0L))
	{
		this.exifConverter = new ExifPackageConverter();
		this.tagCollection = new MetadataCollection();
		this.tagConverter = new TiffTagConverter();
	}

	public bool IsExifSupported()
	{
		return true;
	}

	public ExifPackage ReadExifPackage()
	{
		// Rewinds so that the loader starts at the file header, whatever position earlier calls
		// left.
		ActiveStream.Seek(0L, SeekOrigin.Begin);
		using (ImageLoader imageLoader = new ImageLoader(ActiveStream))
		{
			TiffImage tiffImage = (TiffImage)imageLoader.Load();
			// A null conversion result becomes an empty package, so frame tags can still be added.
			ExifPackage exifPackage = this.exifConverter.ToPackage(tiffImage.ExifData) ?? new ExifPackage();
			List<TiffTag> list = new List<TiffTag>(tiffImage.ActiveFrame.FrameOptions.Tags.Length);
			TiffDataType[] tags = tiffImage.ActiveFrame.FrameOptions.Tags;
			int i = 0;
			while (i < tags.Length)
			{
				TiffDataType tiffDataType = tags[i];
				if (this.tagCollection.IsReadableTag(tiffDataType.Id))
				{
					list.Add(this.tagConverter.ToTag(tiffDataType));
				}
				i++;
			}
			exifPackage.AddRange(list.ToArray());
			return exifPackage;
		}
	}

	public byte[] GetRawExifData()
	{
		return null;
	}

	public void WriteExifPackage(ExifPackage a)
	{
		ArgumentGuard.ThrowIfNull(a, StringTable.GetTagName(-510293668));
		this.SaveExif(a);
	}

	public void RemoveExifPackage()
	{
		this.SaveExif(null);
	}

	private void SaveExif(ExifPackage a)
	{
		ActiveStream.Seek(0L, SeekOrigin.Begin);
		using (ImageLoader imageLoader = new ImageLoader(ActiveStream))
		{
			TiffImage tiffImage = (TiffImage)imageLoader.Load();
			ExifData exifData = null;
			if (a != null)
			{
				// If both the EXIF and GPS parts are empty, ExifData stays null, which is the same
				// result as a removal.
				if (a.ExifIfdPackage.Count > 0 || a.GpsPackage.Count > 0)
				{
					exifData = new ExifData
					{
						ExifTags = this.tagConverter.ToDataTypeArray(a.ExifIfdPackage.ToList()),
						GPSTags = this.tagConverter.ToDataTypeArray(a.GpsPackage.ToList())
					};
				}
			}
			tiffImage.ExifData = exifData;
			TiffOptions frameOptions = tiffImage.ActiveFrame.FrameOptions;
			TiffDataType[] tags = frameOptions.Tags;
			// Walks the captured array from its end while removing writable tags from the options
			// by TagId.
			for (int i = tags.Length - 1; i >= 0; i--)
			{
				if (this.tagCollection.IsWritableTag(tags[i].Id))
				{
					frameOptions.RemoveTag(tags[i].TagId);
				}
			}
			// A null package adds nothing, so the writable frame tags are only dropped.
			if (a != null)
			{
				foreach (TiffTag tiffTag in a.ToList())
				{
					if (this.tagCollection.IsWritableTag((ushort)tiffTag.TagID))
					{
						frameOptions.AddTag(this.tagConverter.ToDataType(tiffTag));
					}
				}
			}
			// The image is saved to a buffer first, and only then is the stream truncated and
			// refilled.
			using (MemoryStream memoryStream = new MemoryStream())
			{
				tiffImage.Save(memoryStream, frameOptions);
				ActiveStream.SetLength(0L);
				BinaryStreamCodec.CopyTo(memoryStream, ActiveStream);
			}
		}
	}
}
