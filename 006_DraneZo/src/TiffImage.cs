/*
 * Represents an image backed by a TIFF tag directory (ImageSourceStream) and writes it out as a
 * TIFF image. Most constructors read the pixels through a StreamImageReader and take the width and
 * height from it; the others take an explicit size. WriteImage works on a private copy of the
 * directory. It fills in strip and compression tags and computes where the pixel data starts. It
 * then pushes the pixels through an ImageWriter, whose StripLayout records each strip's offset and
 * byte count, and finally seeks back to write the updated directory. For old-style JPEG,
 * MemoryStripLayout also keeps the bytes in memory so that OjpegImageWriter can find the first SOS
 * marker and move the first strip's offset and count to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraneZo.Engine.Data;
using DraneZo.Engine.Interactive;
using DraneZo.Engine.Interfaces;
using DraneZo.Engine.Presentation.Graphics.FileFormats.Jpeg;
using DraneZo.Engine.Presentation.Graphics.FileFormats.Jpeg.Constants;
using DraneZo.Engine.Presentation.Graphics.FileFormats.Tiff;
using DraneZo.Engine.Text;

internal sealed class TiffImage : ImageBase
{
	/// <summary>
	/// Throws on a null directory before any reader is created; Initialize then takes the size from
	/// the reader.
	/// </summary>
	public TiffImage(Stream stream, ImageSourceStream directory)
	{
		if (directory == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671606));
		}
		Initialize(new StreamImageReader(stream), directory);
	}

	public TiffImage(string path, ImageSourceStream directory)
	{
		if (directory == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671555));
		}
		Initialize(new StreamImageReader(path), directory);
	}

	public TiffImage(ImageBase2 image, ImageSourceStream directory)
	{
		if (directory == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671560));
		}
		Initialize(new StreamImageReader(image), directory);
	}

	/// <summary>
	/// Attaches no reader or frame host, so pixels must be pushed in afterwards, as Clone and
	/// CloneWithDirectory do.
	/// </summary>
	public TiffImage(ImageSourceStream directory, int width, int height)
	{
		if (directory == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671573));
		}
		this.directory = directory;
		this.width = width;
		this.height = height;
	}

	/// <summary>
	/// Reached only through Create, and attaches the host only when one is given.
	/// </summary>
	private TiffImage(ImageSourceStream directory, int width, int height, IFrameHost host)
	{
		if (directory == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671394));
		}
		this.directory = directory;
		this.width = width;
		this.height = height;
		if (host != null)
		{
			fezt(host);
		}
	}

	public override Adjustment Background
	{
		get
		{
			return Directory().dnus();
		}
		set
		{
			Directory().dnut(value);
		}
	}

	/// <summary>
	/// True only when dnvx() holds and the extra-samples value from dnvv() is anything other than
	/// Unspecified.
	/// </summary>
	public override bool HasExtraSamples
	{
		get
		{
			if (Directory().dnvx())
			{
				return Directory().dnvv() != mpf.Unspecified;
			}
			return false;
		}
	}

	/// <summary>
	/// True only for AssociatedAlpha. The setter ignores its value, so assigning this property
	/// changes nothing.
	/// </summary>
	public override bool IsPlanar
	{
		get
		{
			if (Directory().dnvx())
			{
				return Directory().dnvv() == mpf.AssociatedAlpha;
			}
			return false;
		}
		set
		{
		}
	}

	public override EncoderSettings Profile
	{
		get
		{
			return profile;
		}
		set
		{
			profile = value;
		}
	}

	public override int Bits
	{
		get
		{
			cibd();
			return Directory().dnyz();
		}
	}

	/// <summary>
	/// Calls cibd() before returning the field, whereas the resolution properties read the field
	/// directly.
	/// </summary>
	public ImageSourceStream Directory()
	{
		cibd();
		return directory;
	}

	public override int Height
	{
		get
		{
			return height;
		}
	}

	public override int Width
	{
		get
		{
			return width;
		}
	}

	public Bounds GetSource()
	{
		return source;
	}

	public void SetSource(Bounds value)
	{
		source = value;
	}

	/// <summary>
	/// Uses the directory's value when there is a directory and it yields a resolution; otherwise
	/// falls back to the base class, and the setter picks its target the same way.
	/// </summary>
	public override double ResolutionX
	{
		get
		{
			Resolution resolution = null;
			if (directory != null)
			{
				resolution = directory.dnyg();
			}
			if (resolution != null)
			{
				return resolution.czaz();
			}
			return base.ResolutionX;
		}
		set
		{
			if (directory == null)
			{
				base.ResolutionX = value;
				return;
			}
			directory.dnyh(Resolution.czba(value));
		}
	}

	public override double ResolutionY
	{
		get
		{
			Resolution resolution = null;
			if (directory != null)
			{
				resolution = directory.dnyk();
			}
			if (resolution != null)
			{
				return resolution.czaz();
			}
			return base.ResolutionY;
		}
		set
		{
			if (directory == null)
			{
				base.ResolutionY = value;
				return;
			}
			directory.dnyl(Resolution.czba(value));
		}
	}

	/// <summary>
	/// Acts only when both resolution fields exist and their two components differ. The image is
	/// then resampled so that both axes can share the resolution of whichever side has the larger
	/// czay().
	/// </summary>
	public void NormalizeResolutions()
	{
		gyz xField = Directory().dnzf(ujh.Xresolution);
		gyz yField = Directory().dnzf(ujh.Yresolution);
		if (xField != null && yField != null)
		{
			// Only element 0 of each field's array is read or replaced.
			Resolution xResolution = ((Resolution[])xField.adds())[0];
			Resolution yResolution = ((Resolution[])yField.adds())[0];
			if (xResolution.czax() != yResolution.czax() || xResolution.czaw() != yResolution.czaw())
			{
				// Example: if x.czaz() is 300 and y.czaz() is 150, the ratio is 2 and a height of
				// 100 becomes 200; the Y field then gets x's components.
				if (xResolution.czay() > yResolution.czay())
				{
					double ratio = xResolution.czaz() / yResolution.czaz();
					fbcs(Width, (int)(Height * ratio), Anchor.Resample);
					((Resolution[])yField.adds())[0] = new Resolution(xResolution.czax(), xResolution.czaw());
				}
				else
				{
					double ratio2 = yResolution.czaz() / xResolution.czaz();
					fbcs((int)(Width * ratio2), Height, Anchor.Resample);
					((Resolution[])xField.adds())[0] = new Resolution(yResolution.czax(), yResolution.czaw());
				}
				// SetSize makes the same call after changing the dimensions.
				fbck(true);
			}
		}
	}

	/// <summary>
	/// Copies the directory, then shares the source's frame host when it has one, or otherwise
	/// pushes every pixel of its full area into the clone. The profile is copied with fsbb() rather
	/// than shared.
	/// </summary>
	public static TiffImage Clone(TiffImage image)
	{
		if (image == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671407));
		}
		TiffImage clone = new TiffImage(new ImageSourceStream(image.directory), image.width, image.height);
		if (image.fezs() != null)
		{
			clone.fezt(image.fezs());
		}
		else
		{
			// Pixels flow from the source image into the clone through the fqq wrapper.
			image.akez(image.aeei(), new fqq(clone));
		}
		if (image.Profile != null)
		{
			clone.Profile = image.Profile.fsbb();
		}
		return clone;
	}

	/// <summary>
	/// Uses the given directory as is, without copying it, always copies the pixels, and carries
	/// over neither the profile nor the source bounds.
	/// </summary>
	public static TiffImage CloneWithDirectory(TiffImage image, ImageSourceStream directory)
	{
		if (image == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671412));
		}
		if (directory == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422671361));
		}
		TiffImage clone = new TiffImage(directory, image.width, image.height);
		image.akez(image.aeei(), new fqq(clone));
		return clone;
	}

	/// <summary>
	/// Has an effect only when the current frame host is an aqn, which then gets a copy of the
	/// directory.
	/// </summary>
	internal void SyncStripData()
	{
		aqn frame = base.fezs() as aqn;
		if (frame != null)
		{
			frame.aket(new ImageSourceStream(Directory()));
		}
	}

	internal static TiffImage Create(ImageSourceStream directory, int width, int height, IFrameHost host)
	{
		return new TiffImage(directory, width, height, host);
	}

	/// <summary>
	/// Writes one image to the document's current position: first the pixel data, then the
	/// directory, whose field block is sized in advance so the data can start right after it.
	/// </summary>
	internal static void WriteImage(ImageBase2 image, TiffDocument document, bool writeHeader, ImageSourceStream directory, Bounds source, EncoderSettings profile, Bounds2 bounds)
	{
		// The caller's directory is copied under a lock on that directory, and every later tag
		// change goes to the copy, which the finally block disposes.
		ImageSourceStream original = directory;
		lock (original)
		{
			directory = new ImageSourceStream(directory);
		}
		try
		{
			directory.dnzc();
			// A bounds value for which chyn() holds means "whole image", and it is replaced by the
			// image's full area.
			if (bounds.chyn())
			{
				bounds = image.aeei();
			}
			directory.dnyt((uint)bounds.chyb());
			directory.dnyr((uint)bounds.chyd());
			// A RowsPerStrip of uint.MaxValue becomes the full height, giving one strip.
			directory.dnxb(directory.dnxa() == uint.MaxValue ? ((uint)bounds.chyd()) : directory.dnxa());
			// JPEG keeps the whole image in one strip. Subsampling defaults to 2,2 for YCbCr and
			// 1,1 otherwise, and planar configuration defaults to contiguous, each only when the
			// tag is absent.
			if (directory.dnvl() == faf.Jpeg)
			{
				directory.dnxb((uint)bounds.chyd());
				if (directory.dnwu() == ely.Ycbcr)
				{
					if (!directory.dnvc(ujh.YcbcrSubSampling))
					{
						directory.dnuw(new ushort[]
						{
							2,
							2
						});
					}
				}
				else if (!directory.dnvc(ujh.YcbcrSubSampling))
				{
					directory.dnuw(new ushort[]
					{
						1,
						1
					});
				}
				if (!directory.dnvc(ujh.PlanarConfig))
				{
					directory.dnwx(gyp.Contiguous);
				}
			}
			dhm formatField;
			dhm lengthField;
			// Old-style JPEG also uses a single strip, and gets one-entry placeholder
			// interchange-format and length fields that are filled in after the data is written.
			if (directory.dnvl() == faf.Ojpeg)
			{
				directory.dnxb((uint)bounds.chyd());
				formatField = new dhm(ujh.JpegInerchangeFormat);
				formatField.azuv(new uint[1]);
				directory.dnze(formatField);
				lengthField = new dhm(ujh.JpegInterchangeFormatLength);
				lengthField.azuv(new uint[1]);
				directory.dnze(lengthField);
			}
			// This applies to every compression, so a YCbCr directory always has subsampling by
			// the time fields are built.
			if (directory.dnwu() == ely.Ycbcr && !directory.dnvc(ujh.YcbcrSubSampling))
			{
				directory.dnuw(new ushort[]
				{
					2,
					2
				});
			}
			// These one-entry placeholders reserve the strip offset and count tags; the real
			// arrays replace them after encoding.
			directory.dnxq(new uint[1]);
			directory.dnxs(new uint[1]);
			if (!directory.dnvc(ujh.RowsPerStrip))
			{
				directory.dnxb(uint.MaxValue);
			}
			avr tagOrder = vhi.ftsw(directory);
			uzt fields = ega.bftb(directory, image, bounds);
			new xbl(fields, tagOrder, true).gcsz(directory);
			directory.dnyx(fields.fsbx(false).ToArray<gyz>());
			gyz[] exifFields = null;
			gyz[] gpsFields = null;
			// EXIF and GPS fields come only from the source bounds; with no source, neither is
			// written.
			if (source != null)
			{
				exifFields = source.blgc();
				gpsFields = source.blge();
			}
			gyz[] xmpFields = null;
			// The profile's text from fsba() is stored as UTF-8 in an XmlPacket field.
			if (profile != null)
			{
				mhb xmpField = new mhb(ujh.XmlPacket);
				string xml = profile.fsba();
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
				xmpField.dbku(bytes);
				xmpFields = new gyz[]
				{
					xmpField
				};
			}
			TiffFieldWriter fieldWriter = new TiffFieldWriter(directory.dnyw(), exifFields, gpsFields, xmpFields);
			// The data offset is the current position plus the size of the field block. Example:
			// position 8 and a 200-byte block put the pixels at 208. The uint cast drops any bits
			// above 32.
			long position = document.eyxr();
			long headerSize = fieldWriter.bvqg();
			uint dataOffset = (uint)(position + headerSize);
			TiffImage.ImageWriter writer = TiffImage.CreateWriter(directory, dataOffset, document, bounds.chyb(), bounds.chyd());
			using (writer)
			{
				// When the derived area has zero width or height nothing is pushed, but
				// pipeline.eyzi() still runs.
				Bounds2 area = Bounds2.chyu(bounds, image.aeei());
				rrs pipeline = new rrs(image, bounds, writer, image.fbcb(), true);
				using (pipeline)
				{
					if (area.chyb() > 0 && area.chyd() > 0)
					{
						// Raw bytes are copied through the dispatcher only when all five
						// conditions hold; any other image is pushed as pixels through the
						// pipeline.
						if (!image.akeu() || !image.fezi() || directory.dnwu() != ely.Separated || image.bnlg() == null || !(image.bnlg() == ImageInfo.ecmd() || image.bnlg() == ImageInfo.ecmc()))
						{
							Context context = pipeline;
							// Each optional stage wraps the current context, so the image pushes
							// into the outermost one and the data reaches the pipeline last.
							if (image.bfkq())
							{
								Adjustment adjustment = image.bfks();
								int first = adjustment.czhg();
								adjustment = image.bfkj();
								context = new pyb(first, adjustment.czhg(), context);
							}
							if (image.bwaq() && directory.dnvv() == mpf.Unspecified)
							{
								Adjustment adjustment = directory.dnus();
								context = new bvb(adjustment.czhg(), context);
							}
							image.akez(area, context);
						}
						else
						{
							// The row size is ecmt() for the chosen format times the image's
							// width.
							Header header = new Header();
							header.dhya(ImageInfo.ecmc());
							header.dhym(header.dhxz().ecmt() * image.aevq());
							TiffImage.CompressionDispatcher dispatcher = new TiffImage.CompressionDispatcher(writer, header);
							image.akfa(image.aeei(), header, dispatcher);
						}
					}
					pipeline.eyzi();
				}
				// After encoding, the placeholders are replaced by what the layout recorded, so
				// these calls must follow the pipeline's disposal.
				directory.dnxq(writer.GetCounts());
				directory.dnxs(writer.GetOffsets());
				directory.dnxb(writer.GetLayout().GetRowsPerStrip());
				List<gyz> list = new List<gyz>
				{
					directory.dnzf(ujh.RowsPerStrip),
					directory.dnzf(ujh.StripByteCounts),
					directory.dnzf(ujh.StripOffsets)
				};
				// The length is the first strip's shifted offset plus its shifted count minus the
				// data start. Example: a start of 208, a scan offset of 600 and a raw count of
				// 5000 give 808 + 4400 − 208 = 5000, the whole JPEG stream.
				if (directory.dnvl() == faf.Ojpeg)
				{
					uint jpegOffset = (uint)(position + headerSize);
					formatField = (directory.dnzf(ujh.JpegInerchangeFormat) as dhm);
					if (formatField != null && formatField.azuu() != null)
					{
						formatField.azuu()[0] = jpegOffset;
					}
					lengthField = (directory.dnzf(ujh.JpegInterchangeFormatLength) as dhm);
					if (lengthField != null && lengthField.azuu() != null)
					{
						lengthField.azuu()[0] = directory.dnxr()[0] - jpegOffset + directory.dnxp()[0];
					}
					list.Add(formatField);
					list.Add(lengthField);
				}
				fieldWriter.bvqf(list.ToArray());
				uint stripOffset = writer.GetLayout().GetOffset();
				object syncRoot = document.bgnw();
				// The directory is written back at the starting position under the document's
				// lock, the same lock that StripLayout.Write takes when it seeks.
				lock (syncRoot)
				{
					document.eyxs(position);
					fieldWriter.bvqh(document, stripOffset, writeHeader);
				}
			}
		}
		finally
		{
			if (directory != null)
			{
				directory.Dispose();
			}
		}
	}

	/// <summary>
	/// Falls back to the directory's color map when the base class holds none.
	/// </summary>
	internal override ColorMap GetCache()
	{
		if (base.GetCache() == null && Directory() != null)
		{
			return Directory().afrh();
		}
		return base.GetCache();
	}

	/// <summary>
	/// When the base class refuses the map, it is stored in the directory only if the directory
	/// already has one; otherwise the result is false.
	/// </summary>
	internal override bool TrySetCache(ColorMap colorMap)
	{
		bool result = base.TrySetCache(colorMap);
		if (!result)
		{
			result = (Directory().afrh() != null);
			if (result)
			{
				Directory().afri(colorMap);
			}
		}
		return result;
	}

	protected override void ReleaseDirectory()
	{
		directory = null;
		base.ReleaseDirectory();
	}

	/// <summary>
	/// Writes little-endian unless the fbca() owner is an ImageCollection, in which case its format
	/// is used. The whole area is written, with a header.
	/// </summary>
	protected override void WriteTo(Stream stream)
	{
		cibd();
		DocumentFormat format = DocumentFormat.TiffLittleEndian;
		if (fbca() is ImageCollection)
		{
			format = (fbca() as ImageCollection).GetFormat();
		}
		ImageData data = new ImageData(stream);
		using (data)
		{
			TiffDocument document = TiffWriter.fwpp(data, format);
			TiffImage.WriteImage(this, document, true, directory, source, Profile, aeei());
		}
	}

	protected override void SetSize(int width, int height)
	{
		this.width = width;
		this.height = height;
		fbck(true);
	}

	/// <summary>
	/// The reader must be attached first, because the size and the fbcc() value are taken from its
	/// cnhp(). Source bounds and profile are set only when cnhp() is an ImageCollection.
	/// </summary>
	private void Initialize(StreamImageReader reader, ImageSourceStream directory)
	{
		fezt(reader);
		this.directory = directory;
		width = reader.cnhp().aevq();
		height = reader.cnhp().aevr();
		fbcc(reader.cnhp().fbcb());
		if ((object)reader.cnhp() is ImageCollection)
		{
			SetSource(((object)reader.cnhp() as ImageCollection).GetBounds());
			Profile = ((object)reader.cnhp() as ImageCollection).GetTransform();
		}
	}

	/// <summary>
	/// Only old-style JPEG gets the writer that later moves the first strip to the scan data.
	/// </summary>
	private static TiffImage.ImageWriter CreateWriter(ImageSourceStream directory, uint offset, TiffDocument document, int width, int height)
	{
		if (directory.dnvl() == faf.Ojpeg)
		{
			return new TiffImage.OjpegImageWriter(directory, offset, document, width, height);
		}
		return new TiffImage.ImageWriter(directory, offset, document, width, height);
	}

	/// <summary>
	/// Cleared by ReleaseDirectory; WriteImage only ever writes to copies of it.
	/// </summary>
	private ImageSourceStream directory;

	private Bounds source;

	private EncoderSettings profile;

	private int width;

	private int height;

	/// <summary>
	/// Sends raw byte rows straight to the writer, and only in the two formats that WriteImage
	/// selects for its raw path.
	/// </summary>
	private sealed class CompressionDispatcher : FrameArgs
	{
		public CompressionDispatcher(TiffImage.ImageWriter writer, Header header)
		{
			this.writer = writer;
			this.header = header;
		}

		public void Encode(Bounds2 area, byte[] data, ralvavex sourceInfo, ralvavex targetInfo)
		{
			// The options argument is passed along but never used by the five-argument overload.
			Encode(area, data, sourceInfo, targetInfo, null);
		}

		public void Encode(Bounds2 area, byte[] data, ralvavex sourceInfo, ralvavex targetInfo, ReadOptions options)
		{
			if (header.dhxz() != ImageInfo.ecmc() && header.dhxz() != ImageInfo.ecmd())
			{
				throw new NotSupportedException(string.Format(StringTable.ypf(1422671168), header.dhxz()));
			}
			writer.Encode(area, data, header, sourceInfo, targetInfo);
		}

		private TiffImage.ImageWriter writer;

		private Header header;
	}

	/// <summary>
	/// Tracks where each strip starts in the document and how many bytes it holds, while the
	/// encoder writes rows.
	/// </summary>
	private class StripLayout : ekv, BufferWriter
	{
		public StripLayout(ImageSourceStream directory, TiffDocument document, uint offset, uint rows, uint rowsPerStrip, bool swapBytes)
		{
			this.swapBytes = swapBytes;
			this.document = document;
			this.offset = offset;
			// Zero rows per strip means one strip for the whole image.
			if (rowsPerStrip == 0u)
			{
				rowsPerStrip = rows;
			}
			this.rowsPerStrip = rowsPerStrip;
			// The strip count is rounded up: 100 rows at 30 per strip give 3 plus 1, so 4. A
			// non-contiguous layout multiplies it by dnxi().
			uint count = rows / rowsPerStrip;
			if (rows % rowsPerStrip != 0u)
			{
				count += 1u;
			}
			count = (uint)((directory.dnww() == gyp.Contiguous) ? ((int)count) : ((int)(count * (uint)directory.dnxi())));
			stripOffsets = new uint[count];
			stripByteCounts = new uint[count];
			stripOffsets[0] = offset;
			totalRows = rows;
		}

		public uint[] GetStripOffsets()
		{
			return stripOffsets;
		}

		public uint[] GetStripCounts()
		{
			return stripByteCounts;
		}

		public uint GetRowsPerStrip()
		{
			return rowsPerStrip;
		}

		public uint GetOffset()
		{
			return offset;
		}

		internal static TiffImage.StripLayout Create(ImageSourceStream directory, TiffDocument document, uint offset, uint rows, uint rowsPerStrip, bool swapBytes)
		{
			if (directory.dnvl() == faf.Ojpeg)
			{
				return new TiffImage.MemoryStripLayout(directory, document, offset, rows, rowsPerStrip, swapBytes);
			}
			return new TiffImage.StripLayout(directory, document, offset, rows, rowsPerStrip, swapBytes);
		}

		/// <summary>
		/// Each write seeks to this layout's own offset under the document's lock, so the document
		/// position shared with other writers doesn't matter; both the offset and the current strip
		/// length then grow by count.
		/// </summary>
		public void Write(byte[] buffer, int count)
		{
			if (swapBytes)
			{
				tkm.finx(buffer, 0, count);
			}
			object syncRoot = document.bgnw();
			lock (syncRoot)
			{
				document.eyxs((long)((ulong)offset));
				document.eyxt(buffer, 0, count);
			}
			offset += (uint)count;
			stripLength += (uint)count;
		}

		/// <summary>
		/// A strip closes when the row count reaches a multiple of rowsPerStrip or the total. With
		/// 100 rows at 30, strips close at 30, 60, 90 and 100, and each opens the next strip at the
		/// current offset unless it was the last.
		/// </summary>
		public void AdvanceRow()
		{
			rowCount += 1u;
			if (rowCount % rowsPerStrip == 0u || rowCount % totalRows == 0u)
			{
				stripByteCounts[(int)(stripIndex++)] = stripLength;
				if (stripIndex < (uint)stripOffsets.Length)
				{
					stripOffsets[(int)stripIndex] = offset;
				}
				stripLength = 0u;
			}
		}

		/// <summary>
		/// Only the final count is checked, so a batch that steps over a strip boundary without
		/// landing on it does not close that strip.
		/// </summary>
		public void AdvanceRows(int rows)
		{
			rowCount += (uint)rows;
			if (rowCount % rowsPerStrip == 0u || rowCount % totalRows == 0u)
			{
				stripByteCounts[(int)(stripIndex++)] = stripLength;
				if (stripIndex < (uint)stripOffsets.Length)
				{
					stripOffsets[(int)stripIndex] = offset;
				}
				stripLength = 0u;
			}
		}

		private readonly bool swapBytes;

		private readonly uint rowsPerStrip;

		private readonly uint totalRows;

		private uint[] stripOffsets;

		private uint[] stripByteCounts;

		private uint stripIndex;

		private uint rowCount;

		private uint stripLength;

		private TiffDocument document;

		private uint offset;
	}

	/// <summary>
	/// The encoder is built from the directory and size. Its fino() gives the row count for the
	/// layout, and bytes are swapped when its sample type is UInt16.
	/// </summary>
	private class ImageWriter : izr, Context
	{
		public ImageWriter(ImageSourceStream directory, uint offset, TiffDocument document, int width, int height)
		{
			encoder = mwe.depx(directory, width, height);
			layout = TiffImage.StripLayout.Create(directory, document, offset, (uint)encoder.fino(), directory.dnxa(), encoder.finp().dnvy() == ubl.UInt16);
		}

		public virtual uint[] GetOffsets()
		{
			return layout.GetStripOffsets();
		}

		public virtual uint[] GetCounts()
		{
			return layout.GetStripCounts();
		}

		public TiffImage.StripLayout GetLayout()
		{
			return layout;
		}

		public Header GetCompression()
		{
			return header;
		}

		public void SetCompression(Header value)
		{
			header = value;
		}

		public void Encode(Bounds2 area, int[] pixels, ralvavex sourceInfo, ralvavex targetInfo)
		{
			try
			{
				// An OutOfMemoryException from encoding is rethrown wrapped in gsh.
				encoder.ajip(pixels, area, layout);
			}
			catch (OutOfMemoryException ex)
			{
				throw new gsh(StringTable.ypf(1422671218), ex);
			}
		}

		public void Encode(Bounds2 area, byte[] data, Header dataHeader, ralvavex sourceInfo, ralvavex targetInfo)
		{
			try
			{
				encoder.ajip(data, area, layout, dataHeader);
			}
			catch (OutOfMemoryException ex)
			{
				throw new gsh(StringTable.ypf(1422671218), ex);
			}
		}

		/// <summary>
		/// Drops the encoder only if it is disposable, then lets the base class release its own
		/// state.
		/// </summary>
		protected override void ReleaseEncoder()
		{
			IDisposable disposable = encoder as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
				encoder = null;
			}
			base.ReleaseEncoder();
		}

		private TiffImage.StripLayout layout;

		private ewh encoder;

		private Header header;
	}

	/// <summary>
	/// Reports copies of the layout's arrays with the first strip moved forward to the scan data,
	/// leaving the layout itself unchanged.
	/// </summary>
	private sealed class OjpegImageWriter : TiffImage.ImageWriter
	{
		public OjpegImageWriter(ImageSourceStream directory, uint offset, TiffDocument document, int width, int height) : base(directory, offset, document, width, height)
		{
			scanOffset = -1;
		}

		public override uint[] GetOffsets()
		{
			uint[] array = new uint[GetLayout().GetStripOffsets().Length];
			Array.Copy(GetLayout().GetStripOffsets(), 0, array, 0, array.Length);
			array[0] += (uint)GetScanOffset();
			return array;
		}

		public override uint[] GetCounts()
		{
			uint[] array = new uint[GetLayout().GetStripCounts().Length];
			Array.Copy(GetLayout().GetStripCounts(), 0, array, 0, array.Length);
			array[0] -= (uint)GetScanOffset();
			return array;
		}

		/// <summary>
		/// Parses the buffered bytes as JPEG and takes the first SOS marker position. The result is
		/// cached only when a marker is found; otherwise -1 is returned and the next call parses
		/// again.
		/// </summary>
		private int GetScanOffset()
		{
			if (!scanOffsetFound)
			{
				try
				{
					TiffImage.MemoryStripLayout layout = GetLayout() as TiffImage.MemoryStripLayout;
					if (layout != null)
					{
						azi reader = new azi();
						// The buffer is rewound because it was written sequentially and sits at
						// its end.
						layout.GetBuffer().Position = 0L;
						ImageData data = null;
						try
						{
							data = new ImageData(layout.GetBuffer());
							using (JpegImage jpegImage = (JpegImage)reader.acnp(data, null))
							{
								Dictionary<JpegMarkers, List<int>> markers = reader.amcl();
								List<int> positions = azi.amdb(JpegMarkers.SOS, markers);
								if (positions != null && positions.Count != 0)
								{
									scanOffset = positions[0];
									scanOffsetFound = true;
								}
							}
						}
						finally
						{
							((skw)skw.fcxz()).fcyb(data);
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure while parsing, including the cast to JpegImage, is rethrown
					// wrapped in gsh.
					throw new gsh(StringTable.ypf(1422671545), ex);
				}
			}
			return scanOffset;
		}

		private int scanOffset;

		private bool scanOffsetFound;
	}

	/// <summary>
	/// Writes each block to the document as its base class does and also keeps every byte in
	/// memory, for GetScanOffset to parse afterwards.
	/// </summary>
	private sealed class MemoryStripLayout : TiffImage.StripLayout, ekv, BufferWriter
	{
		public MemoryStripLayout(ImageSourceStream directory, TiffDocument document, uint offset, uint rows, uint rowsPerStrip, bool swapBytes) : base(directory, document, offset, rows, rowsPerStrip, swapBytes)
		{
			buffer = new MemoryStream();
		}

		internal Stream GetBuffer()
		{
			return buffer;
		}

		public new void Write(byte[] data, int count)
		{
			// The base write runs first, and this method then copies the same buffer into memory.
			base.Write(data, count);
			buffer.Write(data, 0, count);
		}

		private readonly MemoryStream buffer;
	}
}
