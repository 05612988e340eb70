/*
 * Represents an indexed-colour image that sits as a child inside a container and writes itself to
 * a stream. Its state is a width, a height, a packed flags byte, a bit depth of 2 to 8 and a
 * resolution pair. The flags byte holds a local-palette bit (0x80), a palette-size exponent in the
 * low bits, and two option bits (0x20 and 0x40). The transparent index and the linked state live
 * in a `bei` sibling placed just before the image in its `tml` parent, which is inserted on
 * demand. Writing runs WriteContent → WriteHeader → WriteImage → WriteImageData, which streams
 * pixels through an ImageDataWriter that maps colours to indices and feeds an encoder. Below it
 * are a channel reorderer, an RGB lookup builder, a percentage length converter and two attribute
 * binding maps.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class IndexedImage : ImageEncoderBase, gkf
{
	public bool GetReversed()
	{
		byum();
		// Bit 0x40 is the bit that BuildFlags sets from its interpolate argument.
		return (flags & 0x40) != 0;
	}

	public void SetReversed(bool value)
	{
		byum();
		byte newFlags = flags;
		if (value)
		{
			newFlags = (byte)(newFlags | 0x40u);
		}
		else
		{
			// 191 is 0xBF, so only bit 0x40 is cleared and every other flag bit is kept.
			newFlags &= 191;
		}
		flags = newFlags;
	}

	public bool GetInterlaced()
	{
		byum();
		return (flags & 0x20) != 0;
	}

	public void SetInterlaced(bool value)
	{
		byum();
		byte newFlags = flags;
		if (value)
		{
			newFlags = (byte)(newFlags | 0x20u);
		}
		else
		{
			// 223 is 0xDF, so only bit 0x20 is cleared.
			newFlags &= 223;
		}
		flags = newFlags;
	}

	public byte ReadBitDepth()
	{
		byum();
		return bitDepth;
	}

	public void SetBitDepth(byte value)
	{
		byum();
		// The accepted range is 2 to 8 inclusive; the private Initialize clamps out-of-range
		// values instead of throwing.
		if (value > 8)
		{
			throw new ArgumentOutOfRangeException(StringTable.xmn(-75439698), StringTable.xmn(-75439707));
		}
		if (value < 2)
		{
			throw new ArgumentOutOfRangeException(StringTable.xmn(-75439642), StringTable.xmn(-75439843));
		}
		bitDepth = value;
	}

	public ushort GetWidth()
	{
		byum();
		return width;
	}

	public void SetWidth(ushort value)
	{
		byum();
		width = value;
	}

	public ushort GetHeight()
	{
		byum();
		return height;
	}

	public void SetHeight(ushort value)
	{
		byum();
		height = value;
	}

	public byte GetFlags()
	{
		byum();
		return flags;
	}

	public void SetFlags(byte value)
	{
		byum();
		// Setting the current value is a no-op and skips every check below.
		if (flags != value)
		{
			// Bit 0x80 must agree with whether the image has its own palette (dxwh()), whichever
			// way the bit is set.
			if ((value & 0x80) > 0 && dxwh() == null)
			{
				throw new ArgumentOutOfRangeException(StringTable.xmn(-75439780), StringTable.xmn(-75439797));
			}
			if ((value & 0x80) == 0 && dxwh() != null)
			{
				throw new ArgumentOutOfRangeException(StringTable.xmn(-75439940), StringTable.xmn(-75439957));
			}
			// The low three bits n must describe the own palette's entry count as 2 << n; for
			// example n = 3 requires exactly 16 entries.
			if (dxwh() != null && dxwh().bxqs() != 2 << (value & 7))
			{
				throw new ArgumentOutOfRangeException(StringTable.xmn(-75440100), StringTable.xmn(-75440117));
			}
			flags = value;
		}
	}

	/// <summary>
	/// Returns the child just before this image in a `tml` parent, but only when that child is a
	/// `bei`; it is null when there is no such parent, when the image is first, or when the
	/// previous child has another type.
	/// </summary>
	public bei GetPreviousSibling()
	{
		bei result = null;
		if (dxwg() is tml)
		{
			gkf[] children = (dxwg() as tml).evac();
			for (int i = 0; i < children.Length; i++)
			{
				if (children[i] == this)
				{
					if (i <= 0)
					{
						break;
					}
					if (children[i - 1] is bei)
					{
						result = (bei)children[i - 1];
					}
					break;
				}
			}
		}
		return result;
	}

	public override bool GetIsLinked()
	{
		bei extension = GetPreviousSibling();
		if (extension == null)
		{
			return false;
		}
		// The linked state is read from the preceding extension; with no extension the image
		// counts as unlinked.
		return extension.akzs();
	}

	public override void SetIsLinked(bool value)
	{
		if (GetPreviousSibling() != null)
		{
			GetPreviousSibling().akzt(value);
			return;
		}
		// Inserting the new extension at this image's index pushes the image one slot later, so
		// GetPreviousSibling finds the extension afterwards. `children` is a snapshot taken before
		// the insert.
		if (dxwg() is tml)
		{
			gkf[] children = (dxwg() as tml).evac();
			for (int i = 0; i < children.Length; i++)
			{
				if (children[i] == this)
				{
					tml container = dxwg() as tml;
					bei extension = new bei();
					extension.akzt(value);
					container.evam(i, extension);
				}
			}
			return;
		}
		// A parent that is not a `tml` cannot hold an extension, so the call fails.
		throw new pje(StringTable.xmn(-75440017));
	}

	public override CmykColor GetPaletteColor()
	{
		bei extension = GetPreviousSibling();
		if (extension == null)
		{
			// With no extension, or when its stored index is outside the resolved palette, the
			// default colour from fhus() is returned.
			return CmykColor.fhus();
		}
		DeltaTable palette = ResolvePalette();
		if (palette != null && extension.akzm() < palette.bxqs())
		{
			return CmykColor.fiam(palette.bxqx(extension.akzm()));
		}
		return CmykColor.fhus();
	}

	public override void SetPaletteColor(CmykColor value)
	{
		DeltaTable palette = ResolvePalette();
		// The colour is turned into its palette index inside SetTransparentIndex, and the
		// extension is also marked linked.
		int color = value.fias();
		SetTransparentIndex(color, palette);
	}

	private ushort width;

	private ushort height;

	/// <summary>
	/// This packed byte is built by BuildFlags and checked by SetFlags.
	/// </summary>
	private byte flags;

	private byte bitDepth;

	/// <summary>
	/// The resolution fields are set either by Initialize or by SetResolution.
	/// </summary>
	private int resolutionX;

	private int resolutionY;

	[SpecialName]
	public override ImageFormat GetFormat()
	{
		return ImageFormat.Gif;
	}

	[SpecialName]
	public override int GetResolutionX()
	{
		return resolutionX;
	}

	[SpecialName]
	public override int GetResolutionY()
	{
		return resolutionY;
	}

	[SpecialName]
	public override int GetBitDepth()
	{
		byum();
		return bitDepth;
	}

	public IndexedImage(ImageSourceBase parent, ushort width, ushort height, bool decode, bool interpolate, byte colorType)
	{
		if (parent == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75439735));
		}
		// Each public constructor wraps its source in an ImageReader; Initialize disposes that
		// reader if setup fails.
		Initialize(new ImageReader(parent), width, height, decode, interpolate, colorType);
	}

	public IndexedImage(Stream imageStream, ushort width, ushort height, bool decode, bool interpolate, byte colorType)
	{
		if (imageStream == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75439740));
		}
		Initialize(new ImageReader(imageStream), width, height, decode, interpolate, colorType);
	}

	public IndexedImage(string fileName, ushort width, ushort height, bool decode, bool interpolate, byte colorType)
	{
		if (fileName == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75439693));
		}
		Initialize(new ImageReader(fileName), width, height, decode, interpolate, colorType);
	}

	/// <summary>
	/// The private constructor is reached only through Create. After initialising, it attaches
	/// itself to the given collection with fddv and cohv.
	/// </summary>
	private IndexedImage(izl images, ushort width, ushort height, ushort left, ushort top, DeltaTable colorSpace, bool decode, bool interpolate, byte colorType)
		: base(colorSpace)
	{
		Initialize(colorSpace, width, height, left, top, decode, interpolate, colorType);
		if (images != null)
		{
			fddv(images);
			images.cohv(this);
		}
	}

	/// <summary>
	/// The image's own palette wins and the owner's palette is the fallback; when both are null
	/// this throws instead of returning null.
	/// </summary>
	public static DeltaTable SelectPalette(DeltaTable primary, DeltaTable secondary)
	{
		DeltaTable result = null;
		if (primary != null)
		{
			return primary;
		}
		if (secondary != null)
		{
			return secondary;
		}
		if (result == null)
		{
			throw new ega(StringTable.xmn(-75439152));
		}
		return result;
	}

	/// <summary>
	/// The entry count must be 2 or twice a smaller valid count. The loop counts halvings down to
	/// 2, so 16 goes 16→8→4→2 and gives 3, which matches SetFlags' 2 &lt;&lt; 3 check. A count of 6
	/// halves to 3, which is odd, and throws; a count of 1 is rejected outright.
	/// </summary>
	public static byte BuildFlags(DeltaTable palette, bool decode, bool interpolate)
	{
		byte result = 0;
		if (palette != null)
		{
			if (palette.bxqs() == 1)
			{
				throw new ArgumentOutOfRangeException(StringTable.xmn(-75439284), StringTable.xmn(-75439237));
			}
			byte sizeBits = 0;
			int size;
			for (size = palette.bxqs(); size > 2; size >>= 1)
			{
				if ((size & 1) == 1)
				{
					throw new ArgumentOutOfRangeException(StringTable.xmn(-75439424), StringTable.xmn(-75439237));
				}
				sizeBits++;
			}
			result = (byte)(result | sizeBits);
			result = (byte)(result | 0x80u);
		}
		if (decode)
		{
			result = (byte)(result | 0x20u);
		}
		if (interpolate)
		{
			result = (byte)(result | 0x40u);
		}
		return result;
	}

	public override void WriteRun(int x, byte intensity, int length)
	{
		// This assumes the parent is a `tml`; with any other parent the as-cast yields null and
		// the member call throws. Passing the inverse of the parent's linked state is part of each
		// run.
		stp run = new stp(x, intensity, length, this, !(dxwg() as tml).GetIsLinked());
		afr.aegt(abyk(), run);
	}

	public override void WriteValue(int length)
	{
		jwf skip = new jwf(length, this, !(dxwg() as tml).GetIsLinked());
		afr.aegt(abyk(), skip);
	}

	internal static IndexedImage Create(izl images, ushort width, ushort height, ushort left, ushort top, DeltaTable colorSpace, bool decode, bool interpolate, byte colorType)
	{
		return new IndexedImage(images, width, height, left, top, colorSpace, decode, interpolate, colorType);
	}

	/// <summary>
	/// Writes a marker byte of 44, then the tile's four values truncated to ushort in platform byte
	/// order via BitConverter, then the flags byte passed as colorType.
	/// </summary>
	internal static void WriteHeader(BaseStream stream, CmykTile viewBox, byte colorType)
	{
		stream.chtb(44);
		stream.zzs(BitConverter.GetBytes((ushort)viewBox.aqjz()));
		stream.zzs(BitConverter.GetBytes((ushort)viewBox.aqkb()));
		stream.zzs(BitConverter.GetBytes((ushort)viewBox.aqjv()));
		stream.zzs(BitConverter.GetBytes((ushort)viewBox.aqjx()));
		stream.chtb(colorType);
	}

	internal static void WriteImage(ImageSourceBase writer, BaseStream stream, DeltaTable colorSpace, byte colorType, bool compress, CmykTile viewBox, int imageIndex)
	{
		if (colorSpace == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75439361));
		}
		// The image index must be from 0 to 1000. A nonzero index selects a different encoder
		// inside ImageDataWriter.
		if (imageIndex < 0 || imageIndex > 1000)
		{
			throw new ArgumentException(StringTable.xmn(-75470238));
		}
		stream.chtb(colorType);
		WriteImageData(writer, stream, colorSpace, colorType, compress, viewBox, imageIndex);
	}

	/// <summary>
	/// When a parent exists, the parent's palette is reported even if the image has its own.
	/// </summary>
	internal override DeltaTable GetPaletteOwner()
	{
		if (dxwg() == null)
		{
			return dxwh();
		}
		return dxwg().dxwh();
	}

	/// <summary>
	/// Returns false and changes nothing when there is no parent to hold the palette.
	/// </summary>
	internal override bool TrySetPalette(DeltaTable palette)
	{
		bool hasOwner = dxwg() != null;
		if (hasOwner)
		{
			dxwg().dxwi(palette);
		}
		return hasOwner;
	}

	protected override void ReadContent(Stream stream)
	{
	}

	protected override void WriteContent(Stream stream)
	{
		byum();
		using (BaseStream output = new BaseStream(stream))
		{
			// The header carries width, height and both resolution values; the local palette is
			// written only when the image owns one.
			WriteHeader(output, new CmykTile(width, height, resolutionX, resolutionY), flags);
			DeltaTable palette = dxwh();
			if (palette != null)
			{
				gay.bwtc(output, palette);
			}
			// ResolvePalette falls back to the parent's palette, bitDepth is written as the
			// colour-type byte, and imageIndex 0 selects the plain BufferedBitWriter.
			WriteImage(this, output, ResolvePalette(), bitDepth, GetReversed(), abyk(), 0);
		}
	}

	protected override void SetResolution(int width, int height)
	{
		resolutionX = width;
		resolutionY = height;
	}

	/// <summary>
	/// For a linked image the colour is read through the old palette before the base call, then
	/// re-mapped to its index in the new palette. This way the transparency keeps following the
	/// colour rather than the old index number.
	/// </summary>
	protected override void OnPaletteReplaced(DeltaTable oldColorSpace, DeltaTable newColorSpace)
	{
		if (GetIsLinked())
		{
			CmykColor color = GetPaletteColor();
			int colorValue = color.fias();
			DeltaTable palette = newColorSpace;
			if (palette == null)
			{
				palette = ResolvePalette();
			}
			SetTransparentIndex(colorValue, palette);
		}
		base.OnPaletteReplaced(oldColorSpace, newColorSpace);
	}

	protected override void OnPaletteChanged(DeltaTable oldColorSpace, DeltaTable newColorSpace)
	{
		// The flags are rebuilt for the new palette while bits 0x20 and 0x40 are kept; an invalid
		// palette size throws as in BuildFlags.
		flags = BuildFlags(newColorSpace, (flags & 0x20) > 0, (flags & 0x40) > 0);
		if (dxxf())
		{
			DeltaTable palette = newColorSpace;
			if (palette == null)
			{
				palette = ResolvePalette();
			}
			// When dxxf() is true, the bit depth is recomputed from the palette, and SetBitDepth
			// throws if the result falls outside 2 to 8.
			SetBitDepth((byte)hjh.cetm(palette));
		}
		base.OnPaletteChanged(oldColorSpace, newColorSpace);
	}

	private static void WriteImageData(ImageSourceBase writer, BaseStream stream, DeltaTable colorSpace, byte colorType, bool compress, CmykTile viewBox, int imageIndex)
	{
		ImageDataWriter imageWriter = new ImageDataWriter(writer, stream, colorSpace, colorType, viewBox, imageIndex);
		try
		{
			// Only the overlap of the writer's area and the view box is encoded. An empty overlap
			// skips the pixel pass, but Finish(true) still runs so pending data is flushed.
			CmykTile intersection = CmykTile.aqko(writer.abyk(), viewBox);
			if (intersection.aqjv() > 0 && intersection.aqjx() > 0)
			{
				// The compress path also passes the writer's resolution values to afr.aegs.
				if (compress)
				{
					afr.aegs(intersection, writer.GetResolutionX(), writer.GetResolutionY(), imageWriter);
				}
				else
				{
					afr.aegt(intersection, imageWriter);
				}
			}
			imageWriter.Finish(true);
		}
		finally
		{
			((IDisposable)imageWriter).Dispose();
		}
	}

	private DeltaTable ResolvePalette()
	{
		DeltaTable ownerPalette = null;
		if (dxwg() != null)
		{
			ownerPalette = dxwg().dxwh();
		}
		return SelectPalette(dxwh(), ownerPalette);
	}

	/// <summary>
	/// This mirrors SetIsLinked, but also stores the colour's palette index, cast to byte so
	/// indices above 255 wrap. It breaks after the insert.
	/// </summary>
	private void SetTransparentIndex(int color, DeltaTable colorSpace)
	{
		bei extension = GetPreviousSibling();
		if (extension == null)
		{
			if (dxwg() is tml)
			{
				gkf[] children = (dxwg() as tml).evac();
				for (int i = 0; i < children.Length; i++)
				{
					if (children[i] == this)
					{
						tml container = dxwg() as tml;
						bei newExtension = new bei();
						newExtension.akzn((byte)colorSpace.bxqw(color));
						newExtension.akzt(true);
						container.evam(i, newExtension);
						break;
					}
				}
				return;
			}
			throw new pje(StringTable.xmn(-75440017));
		}
		extension.akzn((byte)colorSpace.bxqw(color));
		extension.akzt(true);
	}

	/// <summary>
	/// Width and height go straight to the fields. The private constructor passes left and top as
	/// pixelWidth and pixelHeight, so those values land in resolutionX and resolutionY.
	/// </summary>
	private void Initialize(DeltaTable colorSpace, ushort width, ushort height, int pixelWidth, int pixelHeight, bool decode, bool interpolate, byte colorType)
	{
		flags = BuildFlags(colorSpace, decode, interpolate);
		this.width = width;
		this.height = height;
		// colorType is clamped to 2..8, so 1 becomes 2, 12 becomes 8 and 5 stays 5.
		if (colorType > 8)
		{
			bitDepth = 8;
		}
		else if (colorType < 2)
		{
			bitDepth = 2;
		}
		else
		{
			bitDepth = colorType;
		}
		resolutionX = pixelWidth;
		resolutionY = pixelHeight;
	}

	private void Initialize(ImageReader doc, ushort width, ushort height, bool decode, bool interpolate, byte colorType)
	{
		try
		{
			// The palette and resolution are taken from the reader's bcge() result, then that
			// palette is adopted via dxwi before the reader is attached with fddv.
			Initialize(doc.bcge().dxwh(), width, height, doc.bcge().GetResolutionX(), doc.bcge().GetResolutionY(), decode, interpolate, colorType);
			dxwi(doc.bcge().dxwh());
			fddv(doc);
		}
		catch
		{
			// On any failure the reader is disposed so it is not left open, and the original
			// exception is rethrown.
			doc.Dispose();
			throw;
		}
	}

	/// <summary>
	/// Collects colour-mapped pixel indices in a buffer sized to the whole area and hands them to a
	/// bit encoder. `remaining` counts the pixels still expected so the last write can close the
	/// segment.
	/// </summary>
	private sealed class ImageDataWriter : gke, qci, nxm, qsg, efe, jqk
	{
		private BaseStream buffer;

		private DeltaTable palette;

		private LookupTable paletteLookup;

		private BufferedBitWriter encoder;

		private CmykTile info;

		private byte[] rowBuffer;

		private ImageSourceBase owner;

		private int bufferPosition;

		private int remaining;

		private erz deflater;

		public ImageDataWriter(ImageSourceBase owner, BaseStream stream, DeltaTable palette, int bitDepth, CmykTile info, int imageIndex)
		{
			this.owner = owner;
			this.palette = palette;
			paletteLookup = new LookupTable(palette);
			buffer = new BaseStream(stream.cbcf());
			buffer.chtd();
			// A nonzero image index uses the `vwq` encoder, which also receives the palette and
			// the transparent index (-1 when there is no extension).
			if (imageIndex > 0)
			{
				int transparentIndex = -1;
				IndexedImage image = this.owner as IndexedImage;
				if (image != null && image.GetPreviousSibling() != null)
				{
					transparentIndex = image.GetPreviousSibling().akzm();
				}
				encoder = new vwq(this, bitDepth, imageIndex, palette, transparentIndex);
			}
			else
			{
				encoder = new BufferedBitWriter(this, bitDepth);
			}
			encoder.dvss();
			this.info = info;
			// Both the pixel count and the buffer size are width times height, so a 10 by 4 area
			// expects 40 indices.
			remaining = info.aqjv() * info.aqjx();
			rowBuffer = ajl.afkl.atwc<byte>(info.aqjv() * info.aqjx());
			deflater = new erz(this.owner, this.info, this, palette, true);
		}

		public void WriteIndices(CmykTile area, int[] indices, RegionOffset start, RegionOffset end)
		{
			byte[] data = rowBuffer;
			int position = bufferPosition;
			LookupTable lookup = paletteLookup;
			// The first copy is limited by both the free buffer space and the input length.
			int count = Math.Min(data.Length - position, indices.Length);
			int sourceIndex = 0;
			int transparentIndex = -1;
			IndexedImage image = owner as IndexedImage;
			if (image != null && image.GetPreviousSibling() != null)
			{
				transparentIndex = image.GetPreviousSibling().akzm();
			}
			CancellationState cancellation = CancellationState.dgjh();
			do
			{
				// With no transparent index every colour goes through the lookup; otherwise colour
				// 0 is written as the transparent index. Cancellation is checked before each
				// pixel.
				if (transparentIndex == -1)
				{
					for (int i = 0; i < count; i++)
					{
						if (cancellation != null && cancellation.dgjj())
						{
							throw new OperationCanceledException(StringTable.xmn(-75470565));
						}
						int color = indices[sourceIndex++];
						data[position++] = (byte)lookup.bxqw(color);
					}
				}
				else
				{
					for (int i = 0; i < count; i++)
					{
						if (cancellation != null && cancellation.dgjj())
						{
							throw new OperationCanceledException(StringTable.xmn(-75470565));
						}
						int color = indices[sourceIndex++];
						data[position++] = color == 0 ? (byte)transparentIndex : (byte)lookup.bxqw(color);
					}
				}
				// A full buffer is flushed to the encoder and refilled from 0. For example, with a
				// 100-byte buffer at position 90 and 25 indices, 10 are copied, the buffer is
				// flushed, and the other 15 leave the position at 15.
				if (data.Length - position == 0)
				{
					encoder.dvst(data, position);
					position = 0;
				}
				count = Math.Min(data.Length - position, indices.Length - sourceIndex);
			}
			while (count > 0);
			bufferPosition = position;
			remaining -= indices.Length;
			// When the last expected pixel arrives the segment is finished at once.
			if (remaining == 0)
			{
				Finish(false);
			}
		}

		/// <summary>
		/// Raw bytes skip both the lookup and the buffer and go straight to the encoder; the
		/// segment is closed when the count reaches zero.
		/// </summary>
		public void WriteBytes(CmykTile area, byte[] data, RegionOffset start, RegionOffset end)
		{
			encoder.dvst(data, data.Length);
			remaining -= data.Length;
			if (remaining == 0)
			{
				encoder.FinishSegment(info.aqjx());
			}
		}

		public void AppendData(byte[] data, int length)
		{
			buffer.zzs(data, 0, length);
		}

		public void OnBegin()
		{
		}

		public void OnProgress(int value)
		{
		}

		public void WriteTo(CmykTile area)
		{
			// The owner renders the area through the deflater, which was built with this writer as
			// its target.
			owner.azze(area, deflater);
		}

		/// <summary>
		/// With onlyIfPending true nothing happens once every pixel has been counted; false always
		/// flushes. The deflater is flushed first, then the partly filled buffer, then the segment
		/// is closed with the area height.
		/// </summary>
		public void Finish(bool onlyIfPending)
		{
			if (!onlyIfPending || remaining > 0)
			{
				deflater.bkoh();
				encoder.dvst(rowBuffer, bufferPosition);
				encoder.FinishSegment(info.aqjx());
			}
		}

		protected override void DisposeResources()
		{
			// The deflater is disposed before the buffer it may still write to.
			deflater.Dispose();
			buffer.Dispose();
			base.DisposeResources();
		}
	}
}
/// <summary>
/// Copies pixels stored as four bytes each into three-byte scan entries, dropping the fourth byte
/// and reversing the other three. For example, bytes A B C D become C B A, and each source row
/// starts cqqa bytes after the previous one.
/// </summary>
internal sealed class ChannelOrderConverter : PixelConverter
{
	protected override void ReorderChannels(byte[] imageData, int offset, int length, int width, int height, byte[] scan, int scanOffset, int scanStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart = offset + cqqa * row;
			int target = row * scanStride + scanOffset;
			int source = rowStart;
			for (int column = 0; column < width; column++)
			{
				byte first = imageData[source++];
				byte second = imageData[source++];
				byte third = imageData[source++];
				source++;
				scan[target++] = third;
				scan[target++] = second;
				scan[target++] = first;
			}
		}
	}
}
internal sealed class RgbLookupTable : ColorTableBase
{
	/// <summary>
	/// For each of the 256 byte values, the value is split into ahfj fields of cqqd bits each, read
	/// from the high bits down and masked with ahfk. Every field picks a colour whose bits 16–23,
	/// 8–15 and 0–7 become three output bytes. With cqqd 2 and ahfk 3, the value 0b11010010 gives
	/// indices 3, 1, 0, 2.
	/// </summary>
	protected override byte[][] BuildLookup(int[] colorTable)
	{
		byte[][] table = new byte[256][];
		int entrySize = ahfh * ahfj;
		for (int value = 0; value < 256; value++)
		{
			table[value] = new byte[entrySize];
			int position = 0;
			for (int pixel = 0; pixel < ahfj; pixel++)
			{
				int index = (value >> 8 - (pixel + 1) * cqqd) & ahfk;
				int color = colorTable[index];
				byte red = (byte)((color >> 16) & 0xFF);
				byte green = (byte)((color >> 8) & 0xFF);
				byte blue = (byte)(color & 0xFF);
				table[value][position++] = red;
				table[value][position++] = green;
				table[value][position++] = blue;
			}
		}
		return table;
	}
}
internal sealed class PercentageLengthConverter : qtw
{
	protected override dmr ComputePercentLength(baj border, double val)
	{
		double length = val;
		// The percentage is scaled against a reference length from the border, so 50 with a
		// reference of 200 gives 100.
		length = length / 100.0 * (double)border.ajyz().dmlv().bciq(ut.abzt);
		return che.asxr(length);
	}
}
/// <summary>
/// Binds six read-write attributes to `bvx` properties. Each setter converts the incoming value
/// with Convert.ChangeType, which throws when the value cannot become the property's type; Span is
/// converted to int.
/// </summary>
internal sealed class ColumnAttributeMap : BindingBase<bvx>
{
	[SpecialName]
	public override string GetElementName()
	{
		return StringTable.xmn(-74614083);
	}

	[SpecialName]
	public override string GetQualifiedName()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void DefineAttributes(BindingContext<bvx>.PropertyBuilder def)
	{
		def.fazh(StringTable.xmn(-74625748), ValueKind.ReadWrite, (bvx k) => fazb(k.Align), delegate(bvx k, BindingValue v)
		{
			k.Align = (string)System.Convert.ChangeType(v.abdk(), typeof(string));
		});
		def.fazh(StringTable.xmn(-74926342), ValueKind.ReadWrite, (bvx k) => fazb(k.Ch), delegate(bvx k, BindingValue v)
		{
			k.Ch = (string)System.Convert.ChangeType(v.abdk(), typeof(string));
		});
		def.fazh(StringTable.xmn(-74613889), ValueKind.ReadWrite, (bvx k) => fazb(k.ChOff), delegate(bvx k, BindingValue v)
		{
			k.ChOff = (string)System.Convert.ChangeType(v.abdk(), typeof(string));
		});
		def.fazh(StringTable.xmn(-74968576), ValueKind.ReadWrite, (bvx k) => fazb((object)(k.Span)), delegate(bvx k, BindingValue v)
		{
			k.Span = (int)System.Convert.ChangeType(v.abdk(), typeof(int));
		});
		def.fazh(StringTable.xmn(-74897748), ValueKind.ReadWrite, (bvx k) => fazb(k.VAlign), delegate(bvx k, BindingValue v)
		{
			k.VAlign = (string)System.Convert.ChangeType(v.abdk(), typeof(string));
		});
		def.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, (bvx k) => fazb(k.Width), delegate(bvx k, BindingValue v)
		{
			k.Width = (string)System.Convert.ChangeType(v.abdk(), typeof(string));
		});
	}
}
internal sealed class TextContentAttributeMap : BindingBase<cbi>
{
	[SpecialName]
	public override string GetElementName()
	{
		return StringTable.xmn(-74642654);
	}

	[SpecialName]
	public override string GetQualifiedName()
	{
		return StringTable.xmn(-74616705);
	}

	protected override void DefineAttributes(BindingContext<cbi>.PropertyBuilder def)
	{
		// Three named constants with values 0, 1 and 2 are defined through bokn.
		def.fazj(StringTable.xmn(-74642610), bokn(0.0));
		def.fazj(StringTable.xmn(-74642571), bokn(1.0));
		def.fazj(StringTable.xmn(-74642800), bokn(2.0));
		// Both read-only attributes return null when their node is missing; otherwise they convert
		// the node through ValueConverter with the context from bybm().
		def.fazh(StringTable.xmn(-74642764), ValueKind.ReadOnly, delegate(cbi k)
		{
			DomNode2 textLength = k.TextLength;
			if (textLength == null)
			{
				return null;
			}
			return ValueConverter.cill(textLength, bybm()).cilj();
		}, null);
		def.fazh(StringTable.xmn(-74642779), ValueKind.ReadOnly, delegate(cbi k)
		{
			DomNode2 lengthAdjust = k.LengthAdjust;
			if (lengthAdjust == null)
			{
				return null;
			}
			return ValueConverter.cill(lengthAdjust, bybm()).cilj();
		}, null);
		def.fazg(StringTable.xmn(-74642744), GetCharCount);
		def.fazg(StringTable.xmn(-74642701), (cbi k, BindingValue[] args) => fazb((object)k.arpk()));
	}

	/// <summary>
	/// Wraps the result of the element's arpi() through fazb; the args array is ignored.
	/// </summary>
	private BindingValue GetCharCount(cbi element, BindingValue[] args)
	{
		return fazb((object)element.arpi());
	}
}
