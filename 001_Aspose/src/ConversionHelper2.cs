/*
 * Collects helpers and small types used when writing spreadsheet data. Stream helpers open a
 * stream from a provider, write bytes or content into it, close it, and then ask the provider for
 * its result. Other types keep a list of break items that can be deep-copied, draw outlined text,
 * wrap ASN.1 collections, and read and write a binary header in one fixed field order. The file
 * also holds a 56-entry indexed palette and a writer that emits one external link as an XML part,
 * choosing a workbook, DDE or OLE section.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal static partial class ConversionHelper2
{
	/// <summary>
	/// Maps names to record keys. It is filled once in the static constructor with a
	/// case-insensitive comparer, so a name matches in any letter case, and several names share one
	/// key.
	/// </summary>
	private static readonly Dictionary<string, ObjectIdentifier> KeysByName;

	static ConversionHelper2()
	{
		// Dictionary.Add throws on a repeated key. Under OrdinalIgnoreCase, names that differ only
		// in case count as the same key, so every name must be distinct ignoring case or the type
		// initializer fails.
		Dictionary<string, ObjectIdentifier> map = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
		map.Add(StringTable.xjd(-301802206), ChartRecordKeys.ChartKey003);
		map.Add(StringTable.xjd(-301802225), ChartRecordKeys.ChartKey003);
		map.Add(StringTable.xjd(-301802114), ChartRecordKeys.ChartKey005);
		map.Add(StringTable.xjd(-301802149), ChartRecordKeys.ChartKey005);
		map.Add(StringTable.xjd(-301802166), ChartRecordKeys.ChartKey006);
		map.Add(StringTable.xjd(-301804874), ChartRecordKeys.ChartKey006);
		map.Add(StringTable.xjd(-301804911), ChartRecordKeys.ChartKey006);
		map.Add(StringTable.xjd(-301804921), ChartRecordKeys.ChartKey006);
		map.Add(StringTable.xjd(-301804812), ChartRecordKeys.ChartKey015);
		map.Add(StringTable.xjd(-301804842), ChartRecordKeys.ChartKey015);
		map.Add(StringTable.xjd(-301805001), ChartRecordKeys.ChartKey015);
		map.Add(StringTable.xjd(-301805029), ChartRecordKeys.ChartKey015);
		map.Add(StringTable.xjd(-301805042), ChartRecordKeys.ChartKey012);
		map.Add(StringTable.xjd(-301804952), ChartRecordKeys.ChartKey012);
		map.Add(StringTable.xjd(-301804983), ChartRecordKeys.ChartKey012);
		map.Add(StringTable.xjd(-301804611), ChartRecordKeys.ChartKey012);
		map.Add(StringTable.xjd(-301804640), ChartRecordKeys.ChartKey013);
		map.Add(StringTable.xjd(-301804670), ChartRecordKeys.ChartKey013);
		map.Add(StringTable.xjd(-301804573), ChartRecordKeys.ChartKey013);
		map.Add(StringTable.xjd(-301804585), ChartRecordKeys.ChartKey013);
		map.Add(StringTable.xjd(-301804742), ChartRecordKeys.ChartKey014);
		map.Add(StringTable.xjd(-301804764), ChartRecordKeys.ChartKey014);
		map.Add(StringTable.xjd(-301804795), ChartRecordKeys.ChartKey014);
		map.Add(StringTable.xjd(-301804695), ChartRecordKeys.ChartKey014);
		map.Add(StringTable.xjd(-301804708), ChartRecordKeys.ChartKey016);
		map.Add(StringTable.xjd(-301805391), ChartRecordKeys.ChartKey016);
		map.Add(StringTable.xjd(-301805419), ChartRecordKeys.ChartKey016);
		map.Add(StringTable.xjd(-301805316), ChartRecordKeys.ChartKey016);
		map.Add(StringTable.xjd(-301805350), ChartRecordKeys.mid);
		map.Add(StringTable.xjd(-301805505), ChartRecordKeys.mid);
		map.Add(StringTable.xjd(-301805549), ChartRecordKeys.mid);
		map.Add(StringTable.xjd(-301805446), ChartRecordKeys.mid);
		map.Add(StringTable.xjd(-301805304), ChartRecordKeys.ChartKey011);
		map.Add(StringTable.xjd(-301805193), ChartRecordKeys.ChartKey011);
		map.Add(StringTable.xjd(-301805220), ChartRecordKeys.ChartKey011);
		map.Add(StringTable.xjd(-301803847), ChartRecordKeys.ChartKey011);
		map.Add(StringTable.xjd(-301803866), ChartRecordKeys.ChartKey011);
		map.Add(StringTable.xjd(-301803901), ShapeKeyTree.FirstGroupChildSecondKey);
		map.Add(StringTable.xjd(-301803806), ShapeKeyTree.FirstGroupChildSecondKey);
		map.Add(StringTable.xjd(-301803829), ShapeKeyTree.FirstGroupChildThirdKey);
		map.Add(StringTable.xjd(-301803990), ShapeKeyTree.FirstGroupChildThirdKey);
		map.Add(StringTable.xjd(-301804013), ShapeKeyTree.usb);
		map.Add(StringTable.xjd(-301803918), ShapeKeyTree.usb);
		map.Add(StringTable.xjd(-301803941), AttributeKeyProvider.aawz);
		map.Add(StringTable.xjd(-301803959), AttributeKeyProvider.aawz);
		map.Add(StringTable.xjd(-301803585), BinaryKeyProvider.bmot);
		map.Add(StringTable.xjd(-301803613), BinaryKeyProvider.bmou);
		map.Add(StringTable.xjd(-301803625), BinaryKeyProvider.bmov);
		map.Add(StringTable.xjd(-301803525), BinaryKeyProvider.bmow);
		map.Add(StringTable.xjd(-301803537), AttributeKeyProvider.aavm);
		map.Add(StringTable.xjd(-301803565), AttributeKeyProvider.aavm);
		map.Add(StringTable.xjd(-301803577), AttributeKeyProvider.aavq);
		map.Add(StringTable.xjd(-301803735), AttributeKeyProvider.aavr);
		map.Add(StringTable.xjd(-301803757), AttributeKeyProvider.aavs);
		map.Add(StringTable.xjd(-301803771), AttributeKeyProvider.aavt);
		map.Add(StringTable.xjd(-301804346), PropertyKeys.bysn);
		map.Add(StringTable.xjd(-301804509), PropertyKeys.bysn);
		map.Add(StringTable.xjd(-301804531), PropertyKeys.byso);
		map.Add(StringTable.xjd(-301804440), PropertyKeys.byso);
		map.Add(StringTable.xjd(-301804466), PropertyKeys.byso);
		KeysByName = map;
	}

	/// <summary>
	/// The expressions must match by IsSameAs first. If both parents are null or the
	/// ByteBufferFactory default, the wrappers are equal. Otherwise the parents go to
	/// object.Equals, which is false when exactly one parent is null.
	/// </summary>
	internal static bool AreEqual(FunctionWrapper first, FunctionWrapper second)
	{
		if (!first.GetExpression().IsSameAs((BinaryObject)second.GetExpression()))
		{
			return false;
		}

		if (IsEmptyTarget(first) && IsEmptyTarget(second))
		{
			return true;
		}

		return object.Equals(first.GetParent(), second.GetParent());
	}

	/// <summary>
	/// Writes the whole array, from offset 0 for data.Length bytes. A null array throws at
	/// data.Length before any stream is opened.
	/// </summary>
	internal static byte[] Serialize(IValueEntry entry, byte[] data)
	{
		return WriteBytesAndFinish(entry, data, 0, data.Length);
	}

	/// <summary>
	/// The stream is disposed by the using block before Result is called, so the provider is asked
	/// for its result only after the stream is closed.
	/// </summary>
	internal static TResult WriteBytesAndFinish<TResult>(IStreamProvider2<TResult> provider, byte[] data, int offset, int count)
	{
		using (Stream stream = provider.OpenStream())
		{
			stream.Write(data, offset, count);
		}

		return provider.Result();
	}

	/// <summary>
	/// Same open, write, close, then result order as the byte overload. The content is written with
	/// WriteToStreamAs and a fixed string from the string table.
	/// </summary>
	internal static TResult WriteStreamAndFinish<TResult>(IStreamProvider2<TResult> provider, WritableContent content)
	{
		using (Stream stream = provider.OpenStream())
		{
			content.WriteToStreamAs(stream, StringTable.xjd(-301979465));
		}

		return provider.Result();
	}

	/// <summary>
	/// Wraps whatever reader.Read() returns in a new ByteBuffer4.
	/// </summary>
	internal static ByteBuffer4 CreateWriter(IByteReader reader)
	{
		return new ByteBuffer4(reader.Read());
	}

	/// <summary>
	/// source.xlf() yields a BoundRangeWrapper, and that wrapper's style and format become the
	/// AlgorithmParams.
	/// </summary>
	internal static AlgorithmParams ToDescriptor(DataSource source)
	{
		return CreateDescriptor(source.xlf());
	}

	internal static AlgorithmParams CreateDescriptor(BoundRangeWrapper wrapper)
	{
		return new AlgorithmParams(wrapper.GetStyle(), wrapper.GetFormat());
	}

	/// <summary>
	/// This method and the next two differ only in the input type. Each opens its input and passes
	/// the opened object, together with the content, to WriteAndCollect.
	/// </summary>
	internal static ByteBuffer4 CreateWriterFor(IValueEntry entry, WritableContent content)
	{
		return WriteAndCollect(entry.Open(), content);
	}

	internal static ByteBuffer4 CreateWriterForSource(IValueStream source, WritableContent content)
	{
		return WriteAndCollect(source.Open(), content);
	}

	internal static ByteBuffer4 CreateWriterForTarget(IValueReader target, WritableContent content)
	{
		return WriteAndCollect(target.Open(), content);
	}

	internal static bool IsEmptyTarget(FunctionWrapper wrapper)
	{
		return IsNullOrDefault(wrapper.GetParent());
	}

	/// <summary>
	/// Treats null and the shared ByteBufferFactory.Instance value alike, so callers need not tell
	/// them apart.
	/// </summary>
	internal static bool IsNullOrDefault(WritableContent content)
	{
		return content == null || ByteBufferFactory.Instance.Equals(content);
	}
}

/// <summary>
/// Holds break items in insertion order; lookups by their acao value are linear scans.
/// </summary>
internal sealed class BreakItemList : List<ChartItem2>
{
	public BreakItemList()
	{
	}

	/// <summary>
	/// Returns the first item whose acao equals index, or null when none does. When several items
	/// share a value, the one added earliest wins.
	/// </summary>
	internal ChartItem2 FindByIndex(int index)
	{
		foreach (ChartItem2 item in this)
		{
			if (item.acao == index)
			{
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// Replaces the contents with copies of the source items. Each copy is a new ChartItem2, and a
	/// present acap becomes a new CellColor2 built with the same tint setting and then filled by
	/// CopyFrom. A null acap stays null.
	/// </summary>
	internal void CopyFrom(BreakItemList source, Aspose.Cells.CopyOptions options)
	{
		Clear();
		foreach (ChartItem2 sourceItem in source)
		{
			ChartItem2 copy = new ChartItem2();
			copy.acao = sourceItem.acao;
			if (sourceItem.acap != null)
			{
				copy.acap = new CellColor2(sourceItem.acap.IsTintEnabled());
				copy.acap.CopyFrom(sourceItem.acap, options);
			}

			Add(copy);
		}
	}
}

/// <summary>
/// Builds a fixed 8-byte record body from a horizontal page-break collection.
/// </summary>
internal sealed class HorizontalPageBreakRecord2 : RecordBase
{
	internal HorizontalPageBreakRecord2(Aspose.Cells.HorizontalPageBreakCollection breaks)
	{
		syh = 392;
		syg = new byte[8];
		// Both halves of syg hold the break count as four BitConverter bytes in machine byte
		// order. For example, 3 breaks on a little-endian machine give 03 00 00 00 03 00 00 00.
		Array.Copy(BitConverter.GetBytes(breaks.Count), 0, syg, 0, 4);
		Array.Copy(BitConverter.GetBytes(breaks.Count), 0, syg, 4, 4);
	}
}

/// <summary>
/// Keeps a source, its path and a flag. Each constructor fills all three fields, deriving whichever
/// of source or path was not given.
/// </summary>
internal sealed class SourceReader : gev
{
	private readonly FunctionWrapper source;
	private readonly string path;
	private readonly FlagOperand flag;

	/// <summary>
	/// A null path or flag, or a flag whose GetFlag() is true, throws before any field is set. The
	/// source is then derived from the path through doe.amwn.
	/// </summary>
	public SourceReader(string path, FlagOperand flag)
	{
		if (path == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301801673));
		}

		if (flag == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301801684));
		}

		if (flag.GetFlag())
		{
			throw new ArgumentException(StringTable.xjd(-301801703), StringTable.xjd(-301801614));
		}

		source = doe.amwn(path);
		this.path = path;
		this.flag = flag;
	}

	/// <summary>
	/// Runs the same checks as the path constructor, but here the path is derived from the given
	/// source through cgl.afjd.
	/// </summary>
	public SourceReader(FunctionWrapper source, FlagOperand flag)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301801617));
		}

		if (flag == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301801628));
		}

		if (flag.GetFlag())
		{
			throw new ArgumentException(StringTable.xjd(-301801703), StringTable.xjd(-301801647));
		}

		this.source = source;
		path = cgl.afjd(source);
		this.flag = flag;
	}

	public object Source
	{
		get
		{
			return source;
		}
	}

	/// <summary>
	/// Uses only path and flag, never source. Each call builds a new tk around the object
	/// NamespaceLookup.anhy returns, passing false and a null RandomSource3.
	/// </summary>
	public IStreamProvider2<Writer> OpenReader()
	{
		return new tk(NamespaceLookup.anhy(path, false, flag, (RandomSource3)null));
	}
}

/// <summary>
/// Draws text as a stroked and filled path, repeated in passes toward the negative of the
/// configured offset. Two further overloads only measure the text.
/// </summary>
internal sealed class OutlinedTextRenderer : ITextDrawer
{
	/// <summary>
	/// UseSolidFill chooses the fill. FillColor is used through a fresh SolidBrush on each pass,
	/// while FillBrush comes from the caller and is never disposed here.
	/// </summary>
	protected Color FillColor;
	protected Color OutlineColor;
	protected int OutlineWidth;
	protected int OffsetX;
	protected int OffsetY;
	protected Brush FillBrush;
	protected bool UseSolidFill;

	/// <summary>
	/// The outline width starts at 2 with solid fill. The offsets start at 0, so the drawing
	/// overloads draw nothing until both offsets are set nonzero.
	/// </summary>
	public OutlinedTextRenderer()
	{
		OutlineWidth = 2;
		FillBrush = null;
		UseSolidFill = true;
	}

	/// <summary>
	/// Switches to solid fill. Any earlier FillBrush stays in its field but is ignored while
	/// UseSolidFill is true.
	/// </summary>
	public void Configure(Color fillColor, Color outlineColor, int outlineWidth, int offsetX, int offsetY)
	{
		FillColor = fillColor;
		UseSolidFill = true;
		OutlineColor = outlineColor;
		OutlineWidth = outlineWidth;
		OffsetX = offsetX;
		OffsetY = offsetY;
	}

	/// <summary>
	/// Switches to brush fill. FillColor keeps its old value but is not used.
	/// </summary>
	public void ConfigureBrush(Brush fillBrush, Color outlineColor, int outlineWidth, int offsetX, int offsetY)
	{
		FillBrush = fillBrush;
		UseSolidFill = false;
		OutlineColor = outlineColor;
		OutlineWidth = outlineWidth;
		OffsetX = offsetX;
		OffsetY = offsetY;
	}

	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Point origin, StringFormat format)
	{
		// The if chain leaves steps at the smaller of |OffsetX| and |OffsetY|. When that is 0 the
		// loop never runs, nothing is drawn, true is still returned, and the division by steps is
		// never reached.
		int steps = Math.Abs(OffsetX);
		if (Math.Abs(OffsetX) == Math.Abs(OffsetY))
		{
			steps = Math.Abs(OffsetX);
		}
		else if (Math.Abs(OffsetX) > Math.Abs(OffsetY))
		{
			steps = Math.Abs(OffsetY);
		}
		else if (Math.Abs(OffsetX) < Math.Abs(OffsetY))
		{
			steps = Math.Abs(OffsetX);
		}

		for (int step = 0; step < steps; step++)
		{
			GraphicsPath path = new GraphicsPath();
			// Each pass shifts the origin by step * -Offset / steps, multiplying before the
			// integer division. For example, OffsetX 4 and OffsetY 2 give steps 2: pass 0 draws at
			// the origin and pass 1 at (X-2, Y-1). The full offset itself is never reached.
			path.AddString(text, family, (int)style, (float)emSize, new Point(origin.X + step * -OffsetX / steps, origin.Y + step * -OffsetY / steps), format);
			LinePen pen = new LinePen(OutlineColor, (float)OutlineWidth);
			pen.aumb(LineJoin.Round);
			// The stroke is drawn first, so the fill that follows paints over the part of the
			// stroke inside the glyphs.
			graphics.DrawPath(pen, path);
			if (UseSolidFill)
			{
				SolidBrush brush = new SolidBrush(FillColor);
				graphics.FillPath(brush, path);
				brush.Dispose();
			}
			else
			{
				graphics.FillPath(FillBrush, path);
			}

			path.Dispose();
		}

		return true;
	}

	/// <summary>
	/// Makes the same passes as the point overload, but shifts the layout rectangle's corner and
	/// keeps its width and height.
	/// </summary>
	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Rectangle layout, StringFormat format)
	{
		int steps = Math.Abs(OffsetX);
		if (Math.Abs(OffsetX) == Math.Abs(OffsetY))
		{
			steps = Math.Abs(OffsetX);
		}
		else if (Math.Abs(OffsetX) > Math.Abs(OffsetY))
		{
			steps = Math.Abs(OffsetY);
		}
		else if (Math.Abs(OffsetX) < Math.Abs(OffsetY))
		{
			steps = Math.Abs(OffsetX);
		}

		for (int step = 0; step < steps; step++)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddString(text, family, (int)style, (float)emSize, new Rectangle(layout.X + step * -OffsetX / steps, layout.Y + step * -OffsetY / steps, layout.Width, layout.Height), format);
			LinePen pen = new LinePen(OutlineColor, (float)OutlineWidth);
			pen.aumb(LineJoin.Round);
			graphics.DrawPath(pen, path);
			if (UseSolidFill)
			{
				SolidBrush brush = new SolidBrush(FillColor);
				graphics.FillPath(brush, path);
				brush.Dispose();
			}
			else
			{
				graphics.FillPath(FillBrush, path);
			}

			path.Dispose();
		}

		return true;
	}

	/// <summary>
	/// Measures without drawing. Width and height start from the origin's X and Y, and
	/// MeasureHelper.avil updates them from the text path. A second call turns OutlineWidth into
	/// penX, which is added to both values. False is returned if either call fails, leaving the
	/// values as set so far.
	/// </summary>
	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Point origin, StringFormat format, ref float width, ref float height)
	{
		GraphicsPath path = new GraphicsPath();
		path.AddString(text, family, (int)style, (float)emSize, origin, format);
		width = origin.X;
		height = origin.Y;
		if (!MeasureHelper.avil(graphics, path, ref width, ref height))
		{
			return false;
		}

		float penX = 0f;
		float penY = 0f;
		if (!MeasureHelper.avil(graphics, (float)OutlineWidth, 0f, ref penX, ref penY))
		{
			return false;
		}

		width = width + penX;
		height = height + penX;
		return true;
	}

	/// <summary>
	/// Works like the point overload, except width and height start from the layout rectangle's
	/// size.
	/// </summary>
	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Rectangle layout, StringFormat format, ref float width, ref float height)
	{
		GraphicsPath path = new GraphicsPath();
		path.AddString(text, family, (int)style, (float)emSize, layout, format);
		width = layout.Width;
		height = layout.Height;
		if (!MeasureHelper.avil(graphics, path, ref width, ref height))
		{
			return false;
		}

		float penX = 0f;
		float penY = 0f;
		if (!MeasureHelper.avil(graphics, (float)OutlineWidth, 0f, ref penX, ref penY))
		{
			return false;
		}

		width = width + penX;
		height = height + penX;
		return true;
	}
}

/// <summary>
/// Wraps an Asn1Collection as content; Open returns that same collection.
/// </summary>
internal sealed class TokenArray : WritableContent
{
	private readonly Asn1Collection content;

	private TokenArray(Asn1Collection collection)
	{
		content = collection;
	}

	/// <summary>
	/// A single item becomes a one-element DerSequence. The params overload puts all items into one
	/// DerSequence in the given order.
	/// </summary>
	public TokenArray(ExtraItem item)
	{
		content = new DerSequence((WritableContent)item);
	}

	public TokenArray(params ExtraItem[] items)
	{
		WritableContent[] elements = items;
		content = new DerSequence(elements);
	}

	/// <summary>
	/// Null gives null, and an existing TokenArray is returned as is rather than wrapped again. Any
	/// other value goes through Asn1Collection.FromObject.
	/// </summary>
	public static TokenArray Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}

		TokenArray existing = value as TokenArray;
		if (existing != null)
		{
			return existing;
		}

		return new TokenArray(Asn1Collection.FromObject(value));
	}

	/// <summary>
	/// This method and WrapAlternate differ only in which Asn1Collection factory receives the
	/// expression and flag.
	/// </summary>
	public static TokenArray WrapWithFlag(CellRangeExpression expression, bool flag)
	{
		return new TokenArray(Asn1Collection.FromStream(expression, flag));
	}

	public static TokenArray WrapAlternate(CellRangeExpression expression, bool flag)
	{
		return new TokenArray(Asn1Collection.FromStreamOptional(expression, flag));
	}

	public override BinaryObject Open()
	{
		return content;
	}
}

/// <summary>
/// Holds a cipher type, key hash, checksum, count and a map of numbered byte arrays. WriteTo and
/// ReadFrom use the same field order.
/// </summary>
internal sealed class SecureDataHeader
{
	private readonly CellFill cipherType;
	private readonly byte[] keyHash;
	private readonly byte[] checksum;
	private readonly int count;
	private readonly IDictionary<int, byte[]> entries;

	/// <summary>
	/// The short form uses CellFill.arcj as cipher type and ArrayCopier.acrp(DefaultKeyHash) as key
	/// hash.
	/// </summary>
	public SecureDataHeader(byte[] checksum, int count, IDictionary<int, byte[]> entries) : this(CellFill.arcj, ArrayCopier.acrp(DefaultKeyHash), checksum, count, entries)
	{
	}

	public SecureDataHeader(CellFill cipherType, byte[] keyHash, byte[] checksum, int count, IDictionary<int, byte[]> entries)
	{
		this.cipherType = cipherType;
		this.keyHash = keyHash;
		this.checksum = checksum;
		this.count = count;
		this.entries = entries;
	}

	/// <summary>
	/// A 32-byte static field, set up with the type and so ready before any constructor runs.
	/// VerifySignature compares keyHash against it.
	/// </summary>
	private static readonly byte[] DefaultKeyHash = new byte[32];

	public int GetCount()
	{
		return count;
	}

	/// <summary>
	/// These getters return the stored references, so a caller that changes the returned array or
	/// dictionary changes this header.
	/// </summary>
	public IDictionary<int, byte[]> GetEntries()
	{
		return entries;
	}

	public byte[] GetKeyHash()
	{
		return keyHash;
	}

	public byte[] GetChecksum()
	{
		return checksum;
	}

	public CellFill GetCipherType()
	{
		return cipherType;
	}

	public bool VerifySignature()
	{
		// True when ArrayCopier.acro reports a match between DefaultKeyHash and keyHash.
		return ArrayCopier.acro(DefaultKeyHash, keyHash);
	}

	/// <summary>
	/// Writes the cipher type, the raw key-hash bytes with no length prefix, the checksum, the
	/// count, a zero short and then the entries. ReadFrom reads exactly 32 key-hash bytes, so the
	/// output reads back correctly only when keyHash holds 32 bytes.
	/// </summary>
	public void WriteTo(ReadContext context, Stream stream)
	{
		BinaryHelper3.bhlu(cipherType, stream);
		stream.Write(keyHash, 0, keyHash.Length);
		BinaryHelper3.bhlu(checksum, stream);
		BinaryHelper3.bhlv(count, stream);
		// This zero is the reserved value that ReadFrom checks.
		BinaryHelper3.bhlu((short)0, stream);
		StreamUtil2.bnxx(stream, entries);
	}

	public static SecureDataHeader ReadFrom(MemoryStream stream)
	{
		CellFill cipherType = BinaryHelper3.bhmc((Stream)stream);
		byte[] keyHash = BinaryHelper3.bhly(32, (Stream)stream);
		byte[] checksum = BinaryHelper3.bhlu((Stream)stream, 0, 32);
		int count = BinaryHelper3.bhlv((Stream)stream);
		short reserved = BinaryHelper3.bhlu((Stream)stream);
		// Any nonzero reserved value stops reading with ShortCodeException 47, before the entries
		// are parsed.
		if (reserved != 0)
		{
			throw new ShortCodeException((short)47);
		}

		IDictionary<int, byte[]> entries = StreamUtil2.bnyy(stream);
		return new SecureDataHeader(cipherType, keyHash, checksum, count, entries);
	}
}

/// <summary>
/// Holds 56 colors addressed by a 1-based index; any index outside 1 to 56 gives Color.Empty.
/// </summary>
internal sealed class IndexedColorPalette : IPalette
{
	/// <summary>
	/// Each int packs red in the low byte, green in the next byte and blue in the third, which is
	/// how FromBgr unpacks them.
	/// </summary>
	private static readonly int[] DefaultBgrValues = new int[]
	{
		0, 16777215, 255, 65280, 16711680, 65535, 16711935, 16776960,
		128, 32768, 8388608, 32896, 8388736, 8421376, 12632256, 8421504,
		16751001, 6697881, 13434879, 16777164, 6684774, 8421631, 13395456, 16764108,
		8388608, 16711935, 65535, 16776960, 8388736, 128, 8421376, 16711680,
		16763904, 16777164, 13434828, 10092543, 16764057, 13408767, 16751052, 10079487,
		16737843, 13421619, 52377, 52479, 39423, 26367, 10053222, 9868950,
		6697728, 6723891, 13056, 13107, 13209, 6697881, 10040115, 3355443
	};

	private Color[] colors;

	internal IndexedColorPalette()
	{
		// Slot i gets the color for index i + 1, so slot 0 holds index 1.
		colors = new Color[56];
		for (int i = 0; i < colors.Length; i++)
		{
			colors[i] = IndexToColor(i + 1);
		}
	}

	/// <summary>
	/// Keeps the given array itself rather than a copy. GetColor can read element 55, so the array
	/// needs at least 56 colors.
	/// </summary>
	internal IndexedColorPalette(Color[] palette)
	{
		colors = palette;
	}

	public Color GetColor(int index)
	{
		if (index < 1 || index > 56)
		{
			return Color.Empty;
		}

		return colors[index - 1];
	}

	internal static Color IndexToColor(int index)
	{
		if (index < 1 || index > 56)
		{
			return Color.Empty;
		}

		return FromBgr(DefaultBgrValues[index - 1]);
	}

	/// <summary>
	/// For example, 0x123456 gives red 0x56, green 0x34 and blue 0x12. The top byte is ignored, and
	/// the three-argument FromArgb sets alpha to 255.
	/// </summary>
	private static Color FromBgr(int value)
	{
		int red = value & 255;
		int green = (value & 65280) >> 8;
		int blue = (value & 16711680) >> 16;
		return Color.FromArgb(red, green, blue);
	}
}

/// <summary>
/// Writes one external link as an XML part: a root element holding exactly one workbook, DDE or OLE
/// section, chosen by the link's source kind.
/// </summary>
internal sealed class ExternalLinkWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExternalLink link;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ihk[] sheetCaches;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int externalIndex;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool hasDisplayName;

	internal ExternalLinkWriter(ExportContext7 context, ExternalLink link, ihk[] sheetCaches)
	{
		this.context = context;
		this.link = link;
		this.sheetCaches = sheetCaches;
		externalIndex = 1;
		// Read once from DisplayName, so a later change to the link's display name does not affect
		// this writer.
		hasDisplayName = link.DisplayName != null;
	}

	/// <summary>
	/// The root element and its attributes are written before any section. Any source kind other
	/// than the three handled ones throws CellsException with InvalidData and the kind's name,
	/// after the root has already been opened.
	/// </summary>
	internal override void WriteTo(XmlStreamWriter writer)
	{
		writer.WriteStandalone(true);
		writer.WriteSimpleElement(StringTable.xjd(-301099730));
		writer.WriteEscapedAttribute(StringTable.xjd(-301380479), context.caor.abjl());
		// These four extra root attributes are written only when the link had a display name.
		if (hasDisplayName)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
			writer.WriteEscapedAttribute(StringTable.xjd(-301122392), StringTable.xjd(-301130609));
			writer.WriteEscapedAttribute(StringTable.xjd(-301125002), ConstantsHolder.bmjw);
			writer.WriteEscapedAttribute(StringTable.xjd(-301130497), StringTable.xjd(-301130515));
		}

		if (link.GetSourceKind() == default(AddInKind))
		{
			WriteExternalBook(writer);
		}
		else if (link.GetSourceKind() == AddInKind.DDELink)
		{
			WriteDdeLink(writer);
		}
		else if (link.GetSourceKind() == AddInKind.OLELink)
		{
			WriteOleLink(writer);
		}
		else
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301130725) + link.GetSourceKind().ToString());
		}

		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	[BoolFlag(true)]
	private void WriteExternalBook(XmlStreamWriter writer)
	{
		// The children follow in this order: header, sheet names, defined names, then cached sheet
		// data. Each helper writes nothing when it has nothing to write.
		writer.WriteSimpleElement(StringTable.xjd(-301130745));
		writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301432573), null, context.caor.abjk());
		writer.WriteEscapedAttribute(StringTable.xjd(-301105037), StringTable.xjd(-301380632));
		WriteLinkHeader(writer);
		WriteSheetNames(writer);
		WriteDefinedNames(writer);
		WriteSheetDataSet(writer);
		writer.WriteFullEndElement();
	}

	private void WriteLinkHeader(XmlStreamWriter writer)
	{
		if (hasDisplayName)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301130636));
			writer.WriteSimpleElement(StringTable.xjd(-301130670));
			writer.WriteEscapedAttribute(StringTable.xjd(-301105037), StringTable.xjd(-301077765));
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
	}

	[BoolFlag(true)]
	private void WriteSheetDataSet(XmlStreamWriter writer)
	{
		int sheetIndex;
		CellRecord4 cell;
		LayoutMetricsBase cells;
		string value;
		int row;
		string valueType;
		// Cell values come from one of two places: the linked workbook's worksheets, read through
		// sheetCaches, or the link's own cached sheet list.
		ArrayList caches = link.GetSheetCaches();
		// Nothing is written when a linked workbook exists but sheetCaches is null, or when there
		// is no linked workbook and no cached sheet.
		if (link.LinkedBook != null)
		{
			if (sheetCaches == null)
			{
				return;
			}
		}
		else if (caches == null || caches.Count < 1)
		{
			return;
		}

		EntryList3 cache;
		Aspose.Cells.AbstractInterruptMonitor monitor = context.camw.cisg;
		bool marked;
		Aspose.Cells.Worksheet sheet;
		// The loop runs over the number of sheet names. In the linked-book branch, Worksheets and
		// sheetCaches are indexed with the same value, so both must be at least that long.
		int sheetCount = link.GetSheetNames().Length;
		writer.WriteSimpleElement(StringTable.xjd(-301130311));
		for (sheetIndex = 0; sheetIndex < sheetCount; sheetIndex++)
		{
			// Checks for cancellation before each sheet; breaking here still closes the data-set
			// element at the end.
			if (monitor.aocx())
			{
				break;
			}

			marked = false;
			cells = null;
			if (link.LinkedBook != null)
			{
				sheet = link.LinkedBook.Worksheets[sheetIndex];
				// Sheets that are not worksheets get no sheet element at all, though their index
				// still counts.
				if (sheet.Type != Aspose.Cells.SheetType.Worksheet)
				{
					continue;
				}

				// When the cache entry is null or its bmvr() is true, cells stays null and the
				// sheet element is written empty.
				if (sheetCaches[sheetIndex] != null && !sheetCaches[sheetIndex].bmvr())
				{
					cells = new CellRangeView(sheetCaches[sheetIndex], sheet.Cells, true);
				}
			}
			else if (sheetIndex < caches.Count)
			{
				// An index past the end of the cached list skips this block and still gets an
				// empty sheet element. A null entry is skipped with no element.
				cache = (EntryList3)caches[sheetIndex];
				if (cache == null)
				{
					continue;
				}

				if (cache.HasEntries())
				{
					cells = new SheetCacheView(cache, true);
				}

				marked = cache.isMarked;
			}

			writer.WriteSimpleElement(StringTable.xjd(-301130322));
			writer.WriteEscapedAttribute(StringTable.xjd(-301130338), EnumStringConverter.adba(sheetIndex));
			if (marked)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301130360), StringTable.xjd(-301362082));
			}

			if (cells != null)
			{
				monitor.aocx();
				row = -1;
				// Each change of GetFirstMetric closes the open row and starts a new row element.
				// Row numbers are written 1-based, so row 0 becomes 1.
				while (cells.syd())
				{
					if (cells.GetFirstMetric() != row)
					{
						if (row > -1)
						{
							writer.WriteFullEndElement();
						}

						// A cancel check every 20 calls can stop the loop. The previous row was
						// closed just before and row is reset, so it is not closed again.
						if (monitor.aocy(20))
						{
							row = -1;
							break;
						}

						row = cells.GetFirstMetric();
						writer.WriteSimpleElement(StringTable.xjd(-301261382));
						writer.WriteEscapedAttribute(StringTable.xjd(-301432573), EnumStringConverter.adba(row + 1));
					}

					cell = cells.GetDefaultStyle();
					// A cell of the default kind writes no element, though its row element may
					// already be open.
					if (cell.bwad != default(ValueKind5))
					{
						writer.WriteSimpleElement(StringTable.xjd(-301401172));
						writer.WriteEscapedAttribute(StringTable.xjd(-301432573), Aspose.Cells.CellsHelper.CellIndexToName(row, cell.bwab));
						valueType = null;
						value = null;
						// Number and Integer get no type attribute. String, Boolean and Error each
						// set one, and any other kind writes bwae.ToString() under the same type
						// as String.
						switch (cell.bwad)
						{
							case ValueKind5.Number:
								value = EnumStringConverter.adaz((double)cell.bwae);
								break;
							case ValueKind5.Integer:
								value = EnumStringConverter.adba((int)cell.bwae);
								break;
							case ValueKind5.String:
								valueType = StringTable.xjd(-301130243);
								value = (string)cell.bwae;
								break;
							case ValueKind5.Boolean:
								valueType = StringTable.xjd(-301371544);
								value = (bool)cell.bwae ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666);
								break;
							case ValueKind5.Error:
								valueType = StringTable.xjd(-301416139);
								value = ErrorValue.agsl((byte)cell.bwae).agsn();
								break;
							default:
								valueType = StringTable.xjd(-301130243);
								value = cell.bwae.ToString();
								break;
						}

						if (valueType != null)
						{
							writer.WriteEscapedAttribute(StringTable.xjd(-301371552), valueType);
						}

						writer.WriteElement(StringTable.xjd(-301452720), value);
						writer.WriteFullEndElement();
					}
				}

				// A cancel break stops only this sheet's rows. The sheet element is still closed,
				// and the outer loop then reaches its own check.
				if (row > -1)
				{
					writer.WriteFullEndElement();
				}
			}

			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteSheetNames(XmlStreamWriter writer)
	{
		// A null or empty name list writes nothing; otherwise each name gets one child element, in
		// order.
		string[] names = link.GetSheetNames();
		if (names == null || names.Length == 0)
		{
			return;
		}

		writer.WriteSimpleElement(StringTable.xjd(-301130261));
		for (int index = 0; index < names.Length; index++)
		{
			string name = names[index];
			writer.WriteSimpleElement(StringTable.xjd(-301130278));
			writer.WriteEscapedAttribute(StringTable.xjd(-301377566), name);
			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteDefinedNames(XmlStreamWriter writer)
	{
		StringBuilder builder;
		// Each link entry gets its text, an optional sheet index and, when its data fails alzj
		// against the workbook's worksheets, a rendered reference.
		ArrayList names = link.GetLinks();
		if (names.Count == 0)
		{
			return;
		}

		// An existing context.caoh gets byeu and then adsa once, before any entry is written.
		if (context.caoh != null)
		{
			context.caoh.byeu();
			context.caoh.adsa();
		}

		writer.WriteSimpleElement(StringTable.xjd(-301130294));
		foreach (CellFormulaRecord name in names)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301130433));
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), name.GetText());
			// Only values strictly between 0 and 65535 are written, lowered by one; for example, 3
			// is written as 2.
			if (name.GetColumnIndex() < 65535 && name.GetColumnIndex() > 0)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301130338), EnumStringConverter.adba(name.GetColumnIndex() - 1));
			}

			if (!name.Data.alzj(context.camw.Worksheets))
			{
				// When caoh is null, context.caph() is called to supply one and adsa is run on it,
				// so this branch works either way.
				if (context.caoh == null)
				{
					context.caph();
					context.caoh.adsa();
				}

				context.caoh.adro = name.Data;
				FormulaValue2 formula = name.GetFormulaTokens((EvalContext2)context.caoh);
				// This default reference text is kept when formula.ajot() is false.
				string reference = StringTable.xjd(-301374369);
				if (formula.ajot())
				{
					builder = new StringBuilder();
					formula.nqj(builder, context.caoh);
					// Removes every occurrence of the fixed prefix, the formatted externalIndex
					// and the fixed suffix from the rendered formula.
					builder.Replace(StringTable.xjd(-301393983) + NumberFormatter.aped(externalIndex) + StringTable.xjd(-301353972), string.Empty);
					reference = builder.ToString();
				}

				writer.WriteEscapedAttribute(StringTable.xjd(-301130451), reference);
			}

			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteDdeLink(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301130466));
		string[] parts = link.SplitReference();
		writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301432573), null, StringTable.xjd(-301082292));
		// Reading parts[1] needs SplitReference to return at least two parts; the first two become
		// the two DDE attributes.
		writer.WriteEscapedAttribute(StringTable.xjd(-301130488), parts[0]);
		writer.WriteEscapedAttribute(StringTable.xjd(-301130369), parts[1]);
		WriteDdeItems(writer);
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteDdeItems(XmlStreamWriter writer)
	{
		ArrayList items = link.GetLinks();
		if (items.Count == 0)
		{
			return;
		}

		writer.WriteSimpleElement(StringTable.xjd(-301130392));
		// Each link entry gets its text. Flag bit 8 and flag bit 2 each add an attribute carrying
		// the same fixed value.
		for (int index = 0; index < items.Count; index++)
		{
			CellFormulaRecord item = (CellFormulaRecord)items[index];
			writer.WriteSimpleElement(StringTable.xjd(-301130407));
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), item.GetText());
			if (item.GetFlagBit8())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301130421), StringTable.xjd(-301362082));
			}

			if (item.GetFlagBit2())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301130431), StringTable.xjd(-301362082));
			}

			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteOleLink(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301133124));
		string[] parts = link.SplitReference();
		writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301432573), null, StringTable.xjd(-301082292));
		writer.WriteEscapedAttribute(StringTable.xjd(-301105037), StringTable.xjd(-301380632));
		// Only parts[0] is used here, so a single part is enough.
		writer.WriteEscapedAttribute(StringTable.xjd(-301133138), parts[0]);
		WriteOleItems(writer);
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteOleItems(XmlStreamWriter writer)
	{
		ArrayList items = link.GetLinks();
		if (items.Count == 0)
		{
			return;
		}

		writer.WriteSimpleElement(StringTable.xjd(-301133159));
		// Works like the DDE items, but flag bits 2 and 4 drive the optional attributes.
		for (int index = 0; index < items.Count; index++)
		{
			CellFormulaRecord item = (CellFormulaRecord)items[index];
			writer.WriteSimpleElement(StringTable.xjd(-301133174));
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), item.GetText());
			if (item.GetFlagBit2())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301130431), StringTable.xjd(-301362082));
			}

			if (item.GetFlagBit4())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301133180), StringTable.xjd(-301362082));
			}

			writer.WriteFullEndElement();
		}

		writer.WriteFullEndElement();
	}
}
