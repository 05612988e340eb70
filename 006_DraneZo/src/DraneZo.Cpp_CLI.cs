/*
 * Groups several unrelated pieces. An XPS element stores an edge-mode value, builds and attaches
 * child elements, and copies itself. Three descriptor classes register string-keyed property
 * mappings for a mapped type, and one of them also dispatches two named functions. A bit packer
 * groups variable-width codes into chunks of at most 255 bytes. A GIF frame keeps its descriptor
 * flags byte, palette choice and transparency settings in step, and writes itself through its
 * nested encoder. When a frame is written, the encoder maps pixels to palette indices in a
 * frame-sized buffer, and the chosen compressor then sends its chunks back through the encoder's
 * WriteBlock.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Aspose.Page.XPS.XpsModel;

internal sealed partial class EdgeModeElement : XpsElement
{
	internal EdgeModeElement(Document2 document)
		: base(document)
	{
		// Every instance starts with bdxl set to asx.Canvas, and clones rely on this because
		// CloneInto builds copies through this constructor.
		bdxl = asx.Canvas;
	}

	internal override void LoadAttributes(XmlElement element)
	{
		// The final false argument is passed to atps along with the attribute name, and the result
		// becomes the stored edge mode; the remaining attributes are then loaded by the base
		// class.
		bzlr = XmlHelper.atps<XpsEdgeMode>(element, StringTable.ypf(1421981399), false);
		base.aclc(element);
	}

	internal override void Accept(IShapeVisitor visitor)
	{
		// The visitor's adkn and adkm calls bracket the agza and bdyw calls, so any visitor state
		// opened for this element is closed only after its children have been visited.
		visitor.adkn(this);
		agza(visitor);
		base.bdyw(visitor);
		visitor.adkm(this);
	}

	internal override void ClearState(EvalResult target, bool recursive = true)
	{
	}

	public T AttachElement<T>(T element) where T : XpsElement
	{
		return bdxt(element);
	}

	public T InsertAt<T>(int index, T element) where T : XpsElement
	{
		return bdxx(index, element);
	}

	public EdgeModeElement CreateChild()
	{
		// The new child is built for the document held in gabv and then appended; CreateChildAt
		// does the same but inserts at an index.
		return AttachElement(bdyc(gabv));
	}

	public EdgeModeElement CreateChildAt(int index)
	{
		return InsertAt(index, bdyc(gabv));
	}

	public StrokeStyle CreateSpan(rie source)
	{
		return AttachElement(bdyd(gabv, source));
	}

	public StrokeStyle CreateSpanAt(int index, rie source)
	{
		return InsertAt(index, bdyd(gabv, source));
	}

	public StyledPath CreateText(string fontFamily, float fontSize, FontStyle fontStyle, float originX, float originY, string text)
	{
		return AttachElement(bdye(gabv, fontFamily, fontSize, fontStyle, originX, originY, text));
	}

	public StyledPath CreateTextAt(int index, string fontFamily, float fontSize, FontStyle fontStyle, float originX, float originY, string text)
	{
		return InsertAt(index, bdye(gabv, fontFamily, fontSize, fontStyle, originX, originY, text));
	}

	public XpsEdgeMode GetEdgeMode()
	{
		return bzlr;
	}

	public void SetEdgeMode(XpsEdgeMode value)
	{
		bzlr = value;
	}

	public EdgeModeElement Clone()
	{
		// Produces a deep copy in the same document with no parent, so the copy is not attached
		// anywhere.
		return (EdgeModeElement)acjz(true, gabv, null);
	}

	internal override EvalResult CloneInto(bool deep, Document2 document, EvalResult parent, int index = -1)
	{
		// gacd runs before anything is read from this element.
		gacd();
		EdgeModeElement copy = new EdgeModeElement(document);
		// The copy is attached to the parent before any content is copied into it; index -1
		// appends, and any other value inserts at that position.
		if (parent != null)
		{
			if (index == -1)
			{
				parent.bdxu(copy);
			}
			else
			{
				parent.bdxy(index, copy);
			}
		}
		// deep chooses ahad and shallow chooses ahac to copy the source's content; the edge mode
		// and base state are copied in both cases.
		if (deep)
		{
			copy.ahad(this);
		}
		else
		{
			copy.ahac(this);
		}
		copy.CopyFrom(this);
		copy.bdyb(this, true);
		return copy;
	}

	internal override void CopyFrom(ExpressionVisitor source)
	{
		EdgeModeElement other = (EdgeModeElement)source;
		// Only the edge mode is copied here, and base.acpn copies the rest of the shared state.
		bzlr = other.bzlr;
		base.acpn(source);
	}
}
internal sealed class ClassMap : CodecDescriptorBase
{
	public override void RegisterMappings()
	{
		// Each call registers one property name, looked up from the string table, for the type
		// returned by GetMappedType.
		acje(StringTable.ypf(1422762533), MappingKind.Property);
		acje(StringTable.ypf(1422259549), MappingKind.Property);
		acje(StringTable.ypf(1422762550), MappingKind.Property);
		acje(StringTable.ypf(1422079549), MappingKind.Property);
		acje(StringTable.ypf(1422763933), MappingKind.Property);
	}

	[SpecialName]
	public override Type GetMappedType()
	{
		return typeof(lzg);
	}

	[SpecialName]
	protected override Type GetContainerType()
	{
		return MemberRegistry.aqxv;
	}
}
internal sealed class ExpressionMap : CodecDescriptorBase
{
	public override void RegisterMappings()
	{
		acje(StringTable.ypf(1422762516), MappingKind.Property);
		acje(StringTable.ypf(1422268441), MappingKind.Property);
		acje(StringTable.ypf(1422079549), MappingKind.Property);
		acje(StringTable.ypf(1422763933), MappingKind.Property);
	}

	[SpecialName]
	public override Type GetMappedType()
	{
		return typeof(otm);
	}

	[SpecialName]
	protected override Type GetContainerType()
	{
		return MemberRegistry.aqxv;
	}

	protected override ResultValue EvaluateFunction(string name, ResultValue target, ResultValue[] arguments)
	{
		otm instance = (otm)target.adds();
		// The function name is compared against two string-table entries; any other name goes to
		// the base evaluator.
		if (name == StringTable.ypf(1421989611))
		{
			return cqvo(instance.dret());
		}
		if (name == StringTable.ypf(1421989627))
		{
			// This branch reads arguments[0], so a call without arguments fails here. It returns
			// the cqvj() result instead of a value from the instance.
			instance.dreu(arguments[0].ToString());
			return cqvj();
		}
		return base.acjg(name, target, arguments);
	}
}
internal sealed partial class BitWriter : BitStreamBase
{
	public BitWriter(BufferWriter writer, int codeSize)
		: base(codeSize, DecoderMode.Compress)
	{
		// The 255-byte buffer caps each chunk handed to the writer, because WriteBits flushes it
		// as soon as it fills.
		ccep = new byte[255];
		if (writer == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422852402));
		}
		cceq = writer;
	}

	public override void Finish(int height)
	{
		base.ccer(height);
		// The fouj() code is emitted before the pending bytes are flushed, so it is included in
		// the final chunk.
		ccfe(fouj());
		if (cceo > 0)
		{
			WriteChunk(cceo);
		}
		cceo = 0;
		if (ccen > 0)
		{
			// The leftover bits (fewer than 8) are shifted into the high end of one byte and the
			// low end is zero-padded. For example, with 3 bits left the shift is 5, so bits abc
			// become abc00000.
			ccep[cceo++] = (byte)(ccem << 8 - ccen);
		}
		// This hands over the padding byte, or zero bytes if no bits were left, then passes the
		// height and clears all state so the next frame starts empty.
		cceq.bgsl(ccep, cceo);
		cceq.bxhx(height);
		ccen = 0;
		cceo = 0;
		ccem = 0;
	}

	protected override int GetPrevious(int value)
	{
		return value - 1;
	}

	protected override void WriteBits(int code)
	{
		// Appends the foun()-bit code under the accumulated bits. For example, a 9-bit code added
		// to 3 pending bits gives 12; one byte is taken from bits 11..4, and 4 bits stay pending.
		ccem = (ccem << foun()) | code;
		ccen += foun();
		for (; ccen >= 8; ccen -= 8)
		{
			// The byte cast keeps only the 8 bits just below the pending remainder, so older bits
			// above them drop out.
			ccep[cceo++] = (byte)(ccem >> ccen - 8);
			if (cceo != ccep.Length)
			{
				continue;
			}
			// A full buffer goes to the writer right away, and a fresh array replaces it, so the
			// written array is not reused for new bytes.
			WriteChunk(cceo);
			ccep = new byte[255];
			cceo = 0;
		}
	}

	private void WriteChunk(byte count)
	{
		cceq.bgsl(ccep, count);
	}
}
internal sealed partial class GifFrame : ImageBase, mea
{
	private sealed partial class FrameDataEncoder : izr, ekv, FrameArgs, Callback, Context, BufferWriter
	{
		public FrameDataEncoder(ImageBase2 image, ImageData output, ColorMap palette, int codeSize, Bounds2 bounds, int compressionLevel)
		{
			cclt = image;
			cclo = palette;
			cclp = new PaletteMap(palette);
			ccln = new ImageData(output.bavm());
			ccln.ftet();
			// A positive level selects pms and receives the transparent index from the control
			// entry before this frame, or -1 when there is none. Level 0 selects BitWriter2.
			if (compressionLevel > 0)
			{
				int transparentIndex = -1;
				GifFrame frame = cclt as GifFrame;
				if (frame != null && frame.GetPrecedingControl() != null)
				{
					transparentIndex = frame.GetPrecedingControl().fotr();
				}
				cclq = new pms(this, codeSize, compressionLevel, palette, transparentIndex);
			}
			else
			{
				cclq = new BitWriter2(this, codeSize);
			}
			cclq.ccfd();
			cclr = bounds;
			// cclv counts the pixels still expected. WritePixels and WriteEncoded subtract from
			// it, and reaching zero triggers the final flush.
			cclv = bounds.chyb() * bounds.chyd();
			// The index buffer holds one byte per pixel of the whole frame area, so in most cases
			// it fills only once.
			ccls = pod.dven.bzgy<byte>(bounds.chyb() * bounds.chyd());
			cclw = new rrs(cclt, cclr, this, palette, true);
		}

		public void WritePixels(Bounds2 area, int[] pixels, ralvavex first, ralvavex second)
		{
			int position = cclu;
			byte[] buffer = ccls;
			int count = Math.Min(buffer.Length - position, pixels.Length);
			int index = 0;
			int transparentIndex = -1;
			GifFrame frame = cclt as GifFrame;
			if (frame != null && frame.GetPrecedingControl() != null)
			{
				transparentIndex = frame.GetPrecedingControl().fotr();
			}
			itk interruption = itk.cgud();
			do
			{
				// When there is no transparent index, every color goes through the palette lookup.
				// Otherwise a color value of exactly 0 is written as the transparent index without
				// any lookup.
				if (transparentIndex == -1)
				{
					for (int i = 0; i < count; i++)
					{
						// Interruption is checked before each pixel, so a long frame can be
						// stopped midway with a wtv exception.
						if (interruption != null && interruption.cguf())
						{
							throw new wtv(StringTable.ypf(1422853437));
						}
						int color = pixels[index++];
						buffer[position++] = (byte)cclp.dckw(color);
					}
				}
				else
				{
					for (int j = 0; j < count; j++)
					{
						if (interruption != null && interruption.cguf())
						{
							throw new wtv(StringTable.ypf(1422853437));
						}
						int color = pixels[index++];
						buffer[position++] = ((color == 0) ? ((byte)transparentIndex) : (byte)cclp.dckw(color));
					}
				}
				// A full buffer is handed to the compressor and writing continues from position 0.
				// The loop repeats while pixels remain and the buffer has room.
				if (buffer.Length - position == 0)
				{
					cclq.ccfe(buffer, position);
					position = 0;
				}
				count = Math.Min(buffer.Length - position, pixels.Length - index);
			}
			while (count > 0);
			cclu = position;
			// The whole array length is subtracted even if not every pixel fitted. For example,
			// 100 pixels remaining and an array of 100 brings cclv to 0 and flushes.
			cclv -= pixels.Length;
			if (cclv == 0)
			{
				FlushBuffer(false);
			}
		}

		public void WriteEncoded(Bounds2 area, byte[] data, ralvavex first, ralvavex second)
		{
			// The bytes are assumed to be palette indices already, so they go straight to the
			// compressor without the buffer. The frame is finished once every pixel is accounted
			// for.
			cclq.ccfe(data, data.Length);
			cclv -= data.Length;
			if (cclv != 0)
			{
				return;
			}
			cclq.ccer(cclr.chyd());
		}

		public void WriteBlock(byte[] data, int count)
		{
			// Compressed chunks from cclq arrive here and are appended to ccln.
			ccln.abyp(data, 0, count);
		}

		public void Flush()
		{
		}

		public void EndBlock(int height)
		{
		}

		public void Complete(Bounds2 area)
		{
			cclt.akez(area, cclw);
		}

		public void FlushBuffer(bool force)
		{
			// This reduces to force && cclv <= 0. A forced call after the last pixel has already
			// flushed does nothing, which prevents a second finish. A forced call with pixels
			// still missing, as with an empty area, still flushes the partial buffer.
			if (force && (!force || cclv <= 0))
			{
				return;
			}
			cclw.eyzi();
			cclq.ccfe(ccls, cclu);
			cclq.ccer(cclr.chyd());
		}

		protected override void DisposeResources()
		{
			cclw.Dispose();
			ccln.Dispose();
			base.afrw();
		}
	}

	public GifFrame(ImageBase2 image, ushort left, ushort top, bool sorted, bool interlaced, byte colorDepth)
	{
		if (image == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422917404));
		}
		Initialize(new StreamImageReader(image), left, top, sorted, interlaced, colorDepth);
	}

	public GifFrame(Stream stream, ushort left, ushort top, bool sorted, bool interlaced, byte colorDepth)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422917481));
		}
		Initialize(new StreamImageReader(stream), left, top, sorted, interlaced, colorDepth);
	}

	public GifFrame(string path, ushort left, ushort top, bool sorted, bool interlaced, byte colorDepth)
	{
		if ((object)path == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422917494));
		}
		Initialize(new StreamImageReader(path), left, top, sorted, interlaced, colorDepth);
	}

	private GifFrame(skx owner, ushort left, ushort top, ushort width, ushort height, ColorMap palette, bool sorted, bool interlaced, byte colorDepth)
		: base(palette)
	{
		Initialize(palette, left, top, width, height, sorted, interlaced, colorDepth);
		if (owner != null)
		{
			fezt(owner);
			owner.fcyn(this);
		}
	}

	[SpecialName]
	public override ColorFormat GetFormat()
	{
		return ColorFormat.Gif;
	}

	[SpecialName]
	public override int GetLeft()
	{
		return cckk;
	}

	[SpecialName]
	public override int GetTop()
	{
		return cckl;
	}

	[SpecialName]
	public override int GetBitDepth()
	{
		cibd();
		return cckj;
	}

	public bool GetInterlaced()
	{
		cibd();
		// Bit 0x40 of the flags byte is the interlace flag, and bit 0x20 is the sort flag. The
		// setters clear them with masks 191 and 223, which are those bits inverted.
		return (ccko & 0x40) != 0;
	}

	public void SetInterlaced(bool value)
	{
		cibd();
		byte b = ccko;
		if (value)
		{
			b |= 0x40;
		}
		else
		{
			b &= 191;
		}
		ccko = b;
	}

	public bool GetSorted()
	{
		cibd();
		return (ccko & 0x20) != 0;
	}

	public void SetSorted(bool value)
	{
		cibd();
		byte b = ccko;
		if (value)
		{
			b |= 0x20;
		}
		else
		{
			b &= 223;
		}
		ccko = b;
	}

	public byte GetColorDepth()
	{
		cibd();
		return cckj;
	}

	public void SetColorDepth(byte value)
	{
		cibd();
		// The setter rejects depths outside 2..8, while the private Initialize clamps such values
		// into that range.
		if (value > 8)
		{
			throw new ArgumentOutOfRangeException(StringTable.ypf(1422917443), StringTable.ypf(1422917448));
		}
		if (value < 2)
		{
			throw new ArgumentOutOfRangeException(StringTable.ypf(1422915723), StringTable.ypf(1422915728));
		}
		cckj = value;
	}

	public ushort GetWidth()
	{
		cibd();
		return cckm;
	}

	public void SetWidth(ushort value)
	{
		cibd();
		cckm = value;
	}

	public ushort GetHeight()
	{
		cibd();
		return cckn;
	}

	public void SetHeight(ushort value)
	{
		cibd();
		cckn = value;
	}

	public byte GetFlags()
	{
		cibd();
		return ccko;
	}

	public void SetFlags(byte value)
	{
		cibd();
		if (ccko == value)
		{
			return;
		}
		// Bit 0x80 must match whether a local palette exists, and the low three bits must encode
		// its size. For example, flags & 7 == 3 requires 2 << 3 = 16 entries.
		if ((value & 0x80) > 0 && fbcb() == null)
		{
			throw new ArgumentOutOfRangeException(StringTable.ypf(1422915793), StringTable.ypf(1422915806));
		}
		if ((value & 0x80) == 0 && fbcb() != null)
		{
			throw new ArgumentOutOfRangeException(StringTable.ypf(1422915697), StringTable.ypf(1422915710));
		}
		if (fbcb() != null && fbcb().dckt() != 2 << (value & 7))
		{
			throw new ArgumentOutOfRangeException(StringTable.ypf(1422915985), StringTable.ypf(1422915998));
		}
		ccko = value;
	}

	public umy GetPrecedingControl()
	{
		umy result = null;
		if (fbca() is GifImage)
		{
			// Scans a copy of the owner's children for this frame and returns its immediate
			// predecessor only when that child is a umy. The first child, or a frame with no
			// GifImage owner, gets null.
			mea[] array = (fbca() as GifImage).CopyChildren();
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == this)
				{
					if (i > 0 && array[i - 1] is umy)
					{
						result = (umy)array[i - 1];
					}
					break;
				}
			}
		}
		return result;
	}

	[SpecialName]
	public override bool GetHasTransparency()
	{
		umy control = GetPrecedingControl();
		if (control == null)
		{
			return false;
		}
		return control.fotx();
	}

	[SpecialName]
	public override void SetHasTransparency(bool value)
	{
		if (GetPrecedingControl() != null)
		{
			GetPrecedingControl().foty(value);
			return;
		}
		// When no control entry precedes the frame, a new one is inserted at the frame's own
		// index, which moves the frame one place later. An owner that is not a GifImage causes a
		// gsh exception.
		if (fbca() is GifImage)
		{
			mea[] array = (fbca() as GifImage).CopyChildren();
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == this)
				{
					GifImage owner = fbca() as GifImage;
					umy control = new umy();
					control.foty(value);
					owner.InsertChildUnlocked(i, control);
				}
			}
			return;
		}
		throw new gsh(StringTable.ypf(1422915842));
	}

	[SpecialName]
	public override Adjustment GetTransparentColor()
	{
		umy control = GetPrecedingControl();
		if (control == null)
		{
			return Adjustment.czbg();
		}
		ColorMap palette = ResolvePalette();
		if (palette != null)
		{
			// An index at or beyond the palette size gives the same czbg() result as having no
			// control entry.
			if (control.fotr() >= palette.dckt())
			{
				return Adjustment.czbg();
			}
			return Adjustment.czha(palette.dcky(control.fotr()));
		}
		return Adjustment.czbg();
	}

	[SpecialName]
	public override void SetTransparentColor(Adjustment color)
	{
		ColorMap palette = ResolvePalette();
		int argb = color.czhg();
		ApplyTransparentIndex(argb, palette);
	}

	public static ColorMap SelectPalette(ColorMap localPalette, ColorMap globalPalette)
	{
		ColorMap result = null;
		// A local palette always wins over the global one, and having neither raises eyr.
		if (localPalette != null)
		{
			result = localPalette;
		}
		else if (globalPalette != null)
		{
			result = globalPalette;
		}
		if (result == null)
		{
			throw new eyr(StringTable.ypf(1422915925));
		}
		return result;
	}

	public static byte BuildFlags(ColorMap palette, bool sorted, bool interlaced)
	{
		byte b = 0;
		if (palette != null)
		{
			// The size must be a power of two of at least 2, and sizeBits counts the halvings down
			// to 2. For 256: 256,128,64,32,16,8,4 gives 7, and 2 << 7 = 256. A size of 12 fails at
			// 3, and a size of 1 fails right away.
			if (palette.dckt() == 1)
			{
				throw new ArgumentOutOfRangeException(StringTable.ypf(1422916129), StringTable.ypf(1422916142));
			}
			byte sizeBits = 0;
			for (int i = palette.dckt(); i > 2; i >>= 1)
			{
				if ((i & 1) == 1)
				{
					throw new ArgumentOutOfRangeException(StringTable.ypf(1422916517), StringTable.ypf(1422916142));
				}
				sizeBits = (byte)(sizeBits + 1);
			}
			b = (byte)(b | sizeBits);
			// Bit 0x80 is set only when a palette is given, which keeps the flags consistent with
			// the checks in SetFlags.
			b = (byte)(b | 0x80u);
		}
		if (sorted)
		{
			b = (byte)(b | 0x20u);
		}
		if (interlaced)
		{
			b = (byte)(b | 0x40u);
		}
		return b;
	}

	public override void WriteLzwData(int value, byte level, int mode)
	{
		jlx operation = new jlx(value, level, mode, this, !(fbca() as GifImage).IsSelected());
		Manager.cqgf(aeei(), operation, fbca());
	}

	public override void WriteEndOfData(int value)
	{
		htc operation = new htc(value, this, !(fbca() as GifImage).IsSelected());
		Manager.cqgf(aeei(), operation, fbca());
	}

	internal static GifFrame Create(skx owner, ushort left, ushort top, ushort width, ushort height, ColorMap palette, bool sorted, bool interlaced, byte colorDepth)
	{
		return new GifFrame(owner, left, top, width, height, palette, sorted, interlaced, colorDepth);
	}

	internal static void WriteDescriptor(ImageData output, Bounds2 bounds, byte flags)
	{
		// The descriptor is byte 44 followed by four 16-bit values from bounds and then the flags
		// byte. The values use BitConverter's machine byte order.
		output.fter(44);
		output.abyp(BitConverter.GetBytes((ushort)bounds.chyf()));
		output.abyp(BitConverter.GetBytes((ushort)bounds.chyh()));
		output.abyp(BitConverter.GetBytes((ushort)bounds.chyb()));
		output.abyp(BitConverter.GetBytes((ushort)bounds.chyd()));
		output.fter(flags);
	}

	internal static void WriteFrame(ImageBase2 image, ImageData output, ColorMap palette, byte codeSize, bool interlaced, Bounds2 bounds, int compressionLevel)
	{
		if (palette == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422916530));
		}
		// The compression level must be between 0 and 1000. The code-size byte is written before
		// the encoded data.
		if (compressionLevel < 0 || compressionLevel > 1000)
		{
			throw new ArgumentException(StringTable.ypf(1422852534));
		}
		output.fter(codeSize);
		EncodeImage(image, output, palette, codeSize, interlaced, bounds, compressionLevel);
	}

	internal override ColorMap GetPalette()
	{
		if (fbca() == null)
		{
			// Without an owner the frame's own palette is returned; with an owner, the owner's
			// palette is returned.
			return fbcb();
		}
		return fbca().fbcb();
	}

	internal override bool AssignPalette(ColorMap palette)
	{
		// The palette is forwarded to the owner when there is one, and the return value tells the
		// caller whether that happened.
		bool hasOwner = fbca() != null;
		if (hasOwner)
		{
			ErrorReporter owner = fbca();
			owner.fbcc(palette);
		}
		return hasOwner;
	}

	protected override void ReadBody(Stream stream)
	{
	}

	protected override void WriteBody(Stream stream)
	{
		cibd();
		ImageData output = new ImageData(stream);
		try
		{
			// The local palette is written only when one exists. The pixel data uses level 0, so
			// it goes through BitWriter2, and the resolved palette may be the global one.
			WriteDescriptor(output, new Bounds2(cckm, cckn, cckk, cckl), ccko);
			ColorMap palette = fbcb();
			if (palette != null)
			{
				hks.bzhh(output, palette);
			}
			WriteFrame(this, output, ResolvePalette(), cckj, GetInterlaced(), aeei(), 0);
		}
		finally
		{
			output.Dispose();
		}
	}

	protected override void SetPosition(int left, int top)
	{
		cckk = left;
		cckl = top;
	}

	protected override void OnPaletteChanging(ColorMap oldPalette, ColorMap newPalette)
	{
		// Before the palette changes, the current transparent color is looked up again in the new
		// palette, or in the resolved palette when none is given, so the stored index keeps
		// pointing at the same color.
		if (GetHasTransparency())
		{
			Adjustment color = GetTransparentColor();
			int argb = color.czhg();
			ColorMap palette = newPalette;
			if (palette == null)
			{
				palette = ResolvePalette();
			}
			ApplyTransparentIndex(argb, palette);
		}
		base.bfme(oldPalette, newPalette);
	}

	protected override void OnPaletteChanged(ColorMap oldPalette, ColorMap newPalette)
	{
		// The flags are rebuilt from the new palette while the sort and interlace bits are kept.
		// When fbde() is true, the color depth is also recalculated from that palette.
		ccko = BuildFlags(newPalette, (ccko & 0x20) > 0, (ccko & 0x40) > 0);
		if (fbde())
		{
			ColorMap palette = newPalette;
			if (palette == null)
			{
				palette = ResolvePalette();
			}
			SetColorDepth((byte)amr.ajme(palette));
		}
		base.bfmf(oldPalette, newPalette);
	}

	private static void EncodeImage(ImageBase2 image, ImageData output, ColorMap palette, byte codeSize, bool interlaced, Bounds2 bounds, int compressionLevel)
	{
		using (GifFrame.FrameDataEncoder encoder = new GifFrame.FrameDataEncoder(image, output, palette, codeSize, bounds, compressionLevel))
		{
			// Only the overlap of the image bounds and the requested bounds is encoded. Interlaced
			// frames go through cqge, which also receives aevq() and aevr().
			Bounds2 area = Bounds2.chyu(image.aeei(), bounds);
			if (area.chyb() > 0 && area.chyd() > 0)
			{
				if (interlaced)
				{
					Manager.cqge(area, image.aevq(), image.aevr(), encoder, image);
				}
				else
				{
					Manager.cqgf(area, encoder, image);
				}
			}
			// The forced flush still finishes an empty or partly delivered frame, because
			// FlushBuffer skips only when every pixel has already arrived.
			encoder.FlushBuffer(true);
		}
	}

	private ColorMap ResolvePalette()
	{
		ColorMap globalPalette = null;
		if (fbca() != null)
		{
			globalPalette = fbca().fbcb();
		}
		return SelectPalette(fbcb(), globalPalette);
	}

	private void ApplyTransparentIndex(int color, ColorMap palette)
	{
		umy control = GetPrecedingControl();
		if (control != null)
		{
			// The index comes from palette.dckw and is cut to a byte. The control entry is always
			// marked transparent, whether it already existed or is inserted in front of the frame.
			control.fots((byte)palette.dckw(color));
			control.foty(true);
			return;
		}
		if (fbca() is GifImage)
		{
			mea[] array = (fbca() as GifImage).CopyChildren();
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != this)
				{
					continue;
				}
				umy newControl = new umy();
				newControl.fots((byte)palette.dckw(color));
				newControl.foty(true);
				(fbca() as GifImage).InsertChildUnlocked(i, newControl);
				return;
			}
			return;
		}
		throw new gsh(StringTable.ypf(1422915842));
	}

	private void Initialize(ColorMap palette, ushort left, ushort top, int width, int height, bool sorted, bool interlaced, byte colorDepth)
	{
		ccko = BuildFlags(palette, sorted, interlaced);
		cckm = left;
		cckn = top;
		// The depth is clamped instead of rejected. For example, 1 becomes 2 and 12 becomes 8.
		if (colorDepth > 8)
		{
			cckj = 8;
		}
		else if (colorDepth < 2)
		{
			cckj = 2;
		}
		else
		{
			cckj = colorDepth;
		}
		cckk = width;
		cckl = height;
	}

	private void Initialize(StreamImageReader reader, ushort left, ushort top, bool sorted, bool interlaced, byte colorDepth)
	{
		try
		{
			// If reading the palette or size fails, the reader is disposed and the exception is
			// rethrown. On success fezt takes the reader.
			Initialize(reader.cnhp().fbcb(), left, top, reader.cnhp().aevq(), reader.cnhp().aevr(), sorted, interlaced, colorDepth);
			fbcc(reader.cnhp().fbcb());
			fezt(reader);
		}
		catch
		{
			reader.Dispose();
			throw;
		}
	}
}
internal sealed class ElementMap : CodecDescriptorBase
{
	public override void RegisterMappings()
	{
		acje(StringTable.ypf(1422762090), MappingKind.Property);
		acje(StringTable.ypf(1422760870), MappingKind.Property);
		acje(StringTable.ypf(1422760884), MappingKind.Property);
		acje(StringTable.ypf(1422079549), MappingKind.Property);
		acje(StringTable.ypf(1422763933), MappingKind.Property);
	}

	[SpecialName]
	public override Type GetMappedType()
	{
		return typeof(dcj);
	}

	[SpecialName]
	protected override Type GetContainerType()
	{
		return MemberRegistry.aqxv;
	}
}
