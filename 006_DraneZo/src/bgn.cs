/*
 * Groups small helpers for a document and graphics toolkit. TreeExporter writes one XML manifest
 * for the tree's store and one for each item that has a non-empty entry index, and CodecRegistry
 * looks up GDI+ image encoders by format. Several classes decode data: IndexTable2 and
 * PackedHeader3 read binary records, PolylineShape2 reads points until its stream ends, FlagWord
 * tests bits, and AngleConverter parses angle strings into degrees. TextBlockBuilder3 registers a
 * chain of filters in a render context, where later steps read buffers by the ids that earlier
 * steps wrote. The remaining classes mostly hold state, and their getters need the matching
 * setters or read calls to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
internal static class TreeExporter
{
	/// <summary>
	/// Writes the store's manifest first, under an empty path, and then one manifest for each
	/// indexed item under that item's archive path.
	/// </summary>
	public static void ExportTree(ResourceTree tree, bool formatted)
	{
		ExportEntries(tree, tree.GetStore(), string.Empty, formatted);
		// The list is filled before any export runs, so the loop over GetItems ends before
		// ExportEntries passes any manifest to flfv.
		List<ResourceEntry5> indexedEntries = new List<ResourceEntry5>();
		foreach (ResourceEntry5 item in tree.GetItems())
		{
			if (item.GetEntryIndex().GetCount() > 0)
			{
				indexedEntries.Add(item);
			}
		}
		foreach (ResourceEntry5 entry in indexedEntries)
		{
			ExportEntries(tree, entry.GetEntryIndex(), entry.GetArchivePath(), formatted);
		}
	}

	private static void ExportEntries(ResourceTree tree, SymbolTable entries, string path, bool formatted)
	{
		// With no slash, LastIndexOf gives -1, so folder is empty and fileName is the whole path.
		// For "a/b/c", folder is "a/b/" and fileName is "c". The empty root path gives two empty
		// strings.
		int separatorIndex = path.LastIndexOf('/');
		string folder = path.Substring(0, separatorIndex + 1);
		string fileName = path.Substring(separatorIndex + 1);
		// The prefix string is added only when the folder doesn't already start with it, so an
		// existing prefix isn't doubled.
		ResourceEntry5 manifest = new ResourceEntry5(string.Format(StringDecoder2.GetString(1580465696), folder.StartsWith(StringDecoder2.GetString(1580711127)) ? string.Empty : StringDecoder2.GetString(1580711127), folder, fileName), StringDecoder2.GetString(1580713530));
		SafeXmlWriter writer = new SafeXmlWriter(manifest.OpenStream(), formatted);
		writer.StartDocument(StringDecoder2.GetString(1580466145));
		writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580465861));
		// Writes one element per entry with its name, kind and path. The extra attribute is
		// written only for embedded entries.
		foreach (ResourceEntry3 entry in entries)
		{
			writer.StartElement(StringDecoder2.GetString(1580465972));
			writer.WriteAttributeString(StringDecoder2.GetString(1580722801), entry.GetName());
			writer.WriteAttributeString(StringDecoder2.GetString(1580725613), entry.GetKind());
			writer.WriteAttributeString(StringDecoder2.GetString(1580725578), entry.GetPath());
			if (entry.IsEmbedded())
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1580466113), StringDecoder2.GetString(1580466128));
			}
			writer.EndElement();
		}
		writer.EndDocument();
		tree.GetItems().flfv(manifest);
	}
}
internal static class CodecRegistry
{
	private static readonly IDictionary<Guid, System.Drawing.Imaging.ImageCodecInfo> codecsByFormat;

	/// <summary>
	/// Builds the table once, on the class's first use. When two encoders share a FormatID, the
	/// later one in GetImageEncoders order replaces the earlier one.
	/// </summary>
	static CodecRegistry()
	{
		codecsByFormat = new Dictionary<Guid, System.Drawing.Imaging.ImageCodecInfo>();
		System.Drawing.Imaging.ImageCodecInfo[] imageEncoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
		foreach (System.Drawing.Imaging.ImageCodecInfo imageCodecInfo in imageEncoders)
		{
			if (codecsByFormat.ContainsKey(imageCodecInfo.FormatID))
			{
				codecsByFormat[imageCodecInfo.FormatID] = imageCodecInfo;
			}
			else
			{
				codecsByFormat.Add(imageCodecInfo.FormatID, imageCodecInfo);
			}
		}
	}

	/// <summary>
	/// Returns null when no installed encoder matches the format's Guid, so callers must check
	/// before they encode.
	/// </summary>
	public static System.Drawing.Imaging.ImageCodecInfo FindCodec(System.Drawing.Imaging.ImageFormat format)
	{
		if (!codecsByFormat.ContainsKey(format.Guid))
		{
			return null;
		}
		return codecsByFormat[format.Guid];
	}
}
internal sealed class TextBlockBuilder3 : ColorSpace6
{
	private float blurX;

	private float blurY;

	private float offsetX;

	private float offsetY;

	private System.Drawing.Color shadowColor;

	private float opacity;

	private string input;

	internal TextBlockBuilder3(string input, string label, float blurX, float blurY, float offsetX, float offsetY, System.Drawing.Color shadowColor, float opacity, bool useGamma)
		: base(label, useGamma)
	{
		this.input = input;
		this.blurX = blurX;
		this.blurY = blurY;
		this.offsetX = offsetX;
		this.offsetY = offsetY;
		this.shadowColor = shadowColor;
		this.opacity = opacity;
	}

	/// <summary>
	/// Every intermediate buffer gets a fresh GUID as its id, so repeated registrations don't
	/// collide. The steps are registered in order because each one reads the id that an earlier
	/// step wrote.
	/// </summary>
	internal override void Register(RenderContext context, Bounds4 sourceBounds, Bounds4 targetBounds, System.Threading.CancellationToken cancellationToken)
	{
		Guid guid = Guid.NewGuid();
		string sourceId = guid.ToString();
		// The factory is lazy: it resolves the input only when it is called. It keeps channel 3
		// unchanged and sets every other channel to 0.
		context.GetFactories().Add(new Tuple<string, Func<PixelBuffer>>(sourceId, () =>
		{
			PixelBuffer buffer = context.Resolve(GetIndex(), sourceBounds, input, cancellationToken);
			buffer.ApplyTransform(sourceBounds, (channel, value) => channel == 3 ? value : 0f);
			return buffer;
		}));
		guid = Guid.NewGuid();
		string shadowId = guid.ToString();
		guid = Guid.NewGuid();
		string offsetId = guid.ToString();
		// The blur reads the alpha-only source and writes to shadowId. The next three steps use
		// shadowId and offsetId along with the offsets, the color, the opacity and a default
		// Vector4Transform2.
		new GaussianBlurFilter(sourceId, shadowId, blurX, blurY, GetUseGamma()).Register(context, sourceBounds, targetBounds, cancellationToken);
		new ImageFill(shadowId, offsetId, offsetX, offsetY, GetUseGamma()).Register(context, sourceBounds, targetBounds, cancellationToken);
		new SolidColorFill(shadowId, shadowColor, opacity, GetUseGamma()).Register(context, sourceBounds, targetBounds, cancellationToken);
		new fbn(shadowId, offsetId, shadowId, new Vector4Transform2(), GetUseGamma()).Register(context, sourceBounds, targetBounds, cancellationToken);
		// The final step lists shadowId first and the input second. An empty input name is
		// replaced by a fixed name.
		new ChainedFilter2(GetLabel(), new string[2]
		{
			shadowId,
			(input.Length == 0) ? StringDecoder2.GetString(1579559538) : input
		}.ToList(), GetUseGamma()).Register(context, sourceBounds, targetBounds, cancellationToken);
	}
}
internal sealed class IntegerText : ModelBase
{
	public IntegerText(string text, ReportElement element)
	{
		eqwd = text;
		target = element;
	}

	/// <summary>
	/// Turns the stored text into an integer through UnitParser.ParseLength and stores it as a
	/// decimal string in eqwe.
	/// </summary>
	public override void __nb8defe3c7382b964bf469f5e()
	{
		int value = UnitParser.ParseLength(this);
		eqwe = value.ToString();
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
internal sealed class LineJoinStyle2 : GuardedOperation
{
	protected override void Execute()
	{
		// Only the four listed Payload2 values change the state. Any other value leaves the line
		// join as it was.
		switch ((GetContext() as ValueHolder14).GetValue())
		{
		case Payload2.Bevel:
			GetState().bcow(System.Drawing.Drawing2D.LineJoin.Bevel);
			break;
		case Payload2.Miter:
			GetState().bcow(System.Drawing.Drawing2D.LineJoin.Miter);
			break;
		case Payload2.Round:
			GetState().bcow(System.Drawing.Drawing2D.LineJoin.Round);
			break;
		case Payload2.MiterClipped:
			GetState().bcow(System.Drawing.Drawing2D.LineJoin.MiterClipped);
			break;
		}
	}
}
internal sealed class IndexTable2 : RecordBase
{
	private List<ushort> primaryIndices;

	private List<ushort> secondaryIndices;

	private readonly List<ushort> extraIndices;

	private readonly List<IndexPair> entries;

	internal IndexTable2(long offset)
		: base(offset)
	{
		extraIndices = new List<ushort>();
		entries = new List<IndexPair>();
	}

	internal int GetPrimaryCount()
	{
		return primaryIndices.Count;
	}

	internal ushort[] GetPrimaryIndices()
	{
		return primaryIndices.ToArray();
	}

	/// <summary>
	/// Reports one more than the number of values held, which matches the stored count that the
	/// read method consumed. A stored count of 0 or 1 reads nothing, and this then reports 1.
	/// </summary>
	internal int GetExtraCount()
	{
		return extraIndices.Count + 1;
	}

	internal ushort[] GetExtraIndices()
	{
		return extraIndices.ToArray();
	}

	internal int GetSecondaryCount()
	{
		return secondaryIndices.Count;
	}

	internal ushort[] GetSecondaryIndices()
	{
		return secondaryIndices.ToArray();
	}

	internal int GetEntryCount()
	{
		return entries.Count;
	}

	internal IndexPair[] GetEntries()
	{
		return entries.ToArray();
	}

	public IndexPair GetEntry(int index)
	{
		return entries[index];
	}

	/// <summary>
	/// Fields are read in a fixed order: the primary list, a count with its extra values, the
	/// secondary list, then the pairs. primaryIndices and secondaryIndices stay null until this
	/// runs, so their getters need this call first.
	/// </summary>
	public override void __n4deed728285d7e8fddd012cd(BinaryStreamReader reader)
	{
		reader.SeekTo(dataLength);
		primaryIndices = ReadUInt16List(reader);
		ushort extraCount = reader.ReadUInt16();
		// The loop reads count minus one values. For a stored count of 3, it reads two.
		for (int i = 0; i < extraCount - 1; i++)
		{
			extraIndices.Add(reader.ReadUInt16());
		}
		secondaryIndices = ReadUInt16List(reader);
		// Each pair reads two ushorts, in the order passed to IndexPair.
		for (int entryCount = reader.ReadUInt16(); entryCount > 0; entryCount--)
		{
			entries.Add(new IndexPair(reader.ReadUInt16(), reader.ReadUInt16()));
		}
		ifr.cqlu(entries, GetExtraCount());
	}
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.craj)]
internal abstract class ItemList18<T> : IEnumerable<T>, IEnumerable, ITextWritable where T : TreeNode18
{
	public abstract int Count
	{
		get;
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public abstract IEnumerator<T> GetEnumerator();

	public abstract T GetItem(int index);

	/// <summary>
	/// Writes each item in enumeration order by calling the item's own method of the same name.
	/// </summary>
	public void __na0468dedb8280cfd70f362e5(TextWriter writer)
	{
		foreach (T item in this)
		{
			item.__na0468dedb8280cfd70f362e5(writer);
		}
	}
}
internal sealed class LayoutItem5
{
	private string name;

	private List<AnnotationCollection2> items;

	private EntryCollection9 parent;

	private int index;

	private bool visible;

	private bool changed;

	private OpenTypeFont source;

	private bool locked;

	private ushort offsetX;

	private ushort offsetY;

	private ValueTable style;

	private Counter2 metrics = new Counter2();

	/// <summary>
	/// parent.ApplyToAll runs before visible and source are assigned, so it sees both still at
	/// their defaults.
	/// </summary>
	public LayoutItem5(string name, OpenTypeFont source, EntryCollection9 parent, bool visible)
	{
		this.name = name;
		this.parent = parent;
		parent.ApplyToAll(this);
		this.visible = visible;
		Initialize(source);
	}

	/// <summary>
	/// Resets the changed, locked and offset values to their starting state along with the new
	/// source.
	/// </summary>
	private void Initialize(OpenTypeFont font)
	{
		source = font;
		changed = false;
		SetLocked(false);
		SetOffsetX(0);
		SetOffsetY(0);
	}

	public string GetName()
	{
		return name;
	}

	public EntryCollection9 GetParent()
	{
		return parent;
	}

	public void SetParent(EntryCollection9 value)
	{
		parent = value;
	}

	/// <summary>
	/// items stays null until SetItems runs, so this and GetCurrentItem need that call first.
	/// </summary>
	public AnnotationCollection2[] GetItems()
	{
		return items.ToArray();
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	/// <summary>
	/// index must lie within items. SetIndex doesn't check its range, so a bad value fails here.
	/// </summary>
	public AnnotationCollection2 GetCurrentItem()
	{
		return items[index];
	}

	public bool IsVisible()
	{
		return visible;
	}

	internal bool IsChanged()
	{
		return changed;
	}

	internal void SetChanged(bool value)
	{
		changed = value;
	}

	internal bool IsLocked()
	{
		return locked;
	}

	internal void SetLocked(bool value)
	{
		locked = value;
	}

	internal ushort GetOffsetX()
	{
		return offsetX;
	}

	internal void SetOffsetX(ushort value)
	{
		offsetX = value;
	}

	internal ushort GetOffsetY()
	{
		return offsetY;
	}

	internal void SetOffsetY(ushort value)
	{
		offsetY = value;
	}

	public OpenTypeFont GetSource()
	{
		return source;
	}

	internal ValueTable GetStyle()
	{
		return style;
	}

	internal void SetStyle(ValueTable value)
	{
		style = value;
	}

	internal Counter2 GetMetrics()
	{
		return metrics;
	}

	/// <summary>
	/// Gives every item this object as its context before the list is stored, so all items point
	/// back to their owner.
	/// </summary>
	public void SetItems(List<AnnotationCollection2> value)
	{
		foreach (AnnotationCollection2 item in value)
		{
			item.SetContext(this);
		}
		items = value;
	}
}
internal sealed class IndexPair2
{
	private ushort first;

	private ushort second;

	internal IndexPair2(ushort first, ushort second)
	{
		this.first = first;
		this.second = second;
	}

	public ushort First()
	{
		return first;
	}

	public ushort Second()
	{
		return second;
	}
}
internal sealed class FlagWord
{
	private ushort flags;

	public FlagWord(ushort value)
	{
		SetFlags(value);
	}

	internal ushort GetFlags()
	{
		return flags;
	}

	private void SetFlags(ushort value)
	{
		flags = value;
	}

	/// <summary>
	/// Bits 0 to 4 each hold one flag. For 0x0305, IsEnabled and IsReadOnly are true, the other
	/// three flags are false, and GetHighByte returns 3.
	/// </summary>
	internal bool IsEnabled()
	{
		return (GetFlags() & 1) != 0;
	}

	internal bool IsVisible()
	{
		return (GetFlags() & 2) != 0;
	}

	internal bool IsReadOnly()
	{
		return (GetFlags() & 4) != 0;
	}

	internal bool IsSystem()
	{
		return (GetFlags() & 8) != 0;
	}

	internal bool IsArchived()
	{
		return (GetFlags() & 0x10) != 0;
	}

	internal byte GetHighByte()
	{
		return (byte)(GetFlags() >> 8);
	}
}
internal sealed class FontNameTable : IFontEncodingTable
{
	private IDictionary<int, string> primaryNames;

	private IDictionary<int, string> fallbackNames;

	private IDictionary<int, string> secondaryNames;

	private IPayloadSource encoding;

	private uint[] glyphCodes;

	/// <summary>
	/// The parameters come in the order fallback, primary, secondary, which differs from the field
	/// order.
	/// </summary>
	internal FontNameTable(IDictionary<int, string> fallback, IDictionary<int, string> primary, IDictionary<int, string> secondary)
	{
		SetFallbackNames(fallback);
		SetPrimaryNames(primary);
		SetSecondaryNames(secondary);
	}

	internal IDictionary<int, string> GetPrimaryNames()
	{
		return primaryNames;
	}

	private void SetPrimaryNames(IDictionary<int, string> value)
	{
		primaryNames = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDictionary<int, string> FallbackNames()
	{
		return fallbackNames;
	}

	private void SetFallbackNames(IDictionary<int, string> value)
	{
		fallbackNames = value;
	}

	internal IDictionary<int, string> GetSecondaryNames()
	{
		return secondaryNames;
	}

	private void SetSecondaryNames(IDictionary<int, string> value)
	{
		secondaryNames = value;
	}

	internal IPayloadSource GetEncoding()
	{
		return encoding;
	}

	internal void SetEncoding(IPayloadSource value)
	{
		encoding = value;
	}

	/// <summary>
	/// Only the primary names are searched. The lookup tries the requested id, then the fixed id
	/// 1033, then the first value the dictionary enumerates, and returns null only when the
	/// dictionary is empty.
	/// </summary>
	internal string LookupName(int languageId)
	{
		string value;
		if (GetPrimaryNames().TryGetValue(languageId, out value))
		{
			return value;
		}
		if (GetPrimaryNames().TryGetValue(1033, out value))
		{
			return value;
		}
		foreach (string name in GetPrimaryNames().Values)
		{
			return name;
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public uint[] GlyphCodes()
	{
		return glyphCodes;
	}

	internal void SetGlyphCodes(uint[] value)
	{
		glyphCodes = value;
	}
}
internal sealed class TextParagraphWriter
{
	private DraneZo.Text.TextFragment fragment;

	private DraneZo.Rectangle rectangle;

	private bool wrapEnabled;

	private DraneZo.HorizontalAlignment horizontalAlignment;

	private DraneZo.VerticalAlignment verticalAlignment;

	private bool clipEnabled;

	private DraneZo.Page page;

	public TextParagraphWriter(DraneZo.Text.TextFragment fragment, DraneZo.Rectangle rectangle, DraneZo.Page page, bool wrapEnabled, DraneZo.HorizontalAlignment horizontalAlignment, DraneZo.VerticalAlignment verticalAlignment, bool clipEnabled)
	{
		this.fragment = fragment;
		this.rectangle = rectangle;
		this.page = page;
		this.wrapEnabled = wrapEnabled;
		this.horizontalAlignment = horizontalAlignment;
		this.verticalAlignment = verticalAlignment;
		this.clipEnabled = clipEnabled;
	}

	/// <summary>
	/// Overwrites fragment.Text with the page-field result before the paragraph is built. The
	/// change stays on the fragment, so a second call works on text that has already been replaced.
	/// </summary>
	public void AppendText()
	{
		DraneZo.Text.TextBuilder textBuilder = new DraneZo.Text.TextBuilder(page);
		fragment.Text = ParagraphLayout2.ReplacePageFields(fragment.Text, page);
		textBuilder.AppendParagraph(ParagraphLayout2.BuildParagraph(fragment, rectangle, page, wrapEnabled, horizontalAlignment, verticalAlignment, clipEnabled));
	}
}
internal sealed class PolylineShape2 : Pair6
{
	private System.Drawing.PointF[] points;

	public PolylineShape2(System.Drawing.PointF[] points)
		: base(4, 2)
	{
		this.points = points;
	}

	public System.Drawing.PointF[] GetPoints()
	{
		return points;
	}

	/// <summary>
	/// Reads points until the stream reports its end. An empty stream gives a zero-length array.
	/// </summary>
	public static PolylineShape2 ReadPoints(ReaderStream stream)
	{
		List<System.Drawing.PointF> list = new List<System.Drawing.PointF>();
		while (!stream.IsAtEnd())
		{
			list.Add(stream.CreatePointReader().bzju());
		}
		return new PolylineShape2(list.ToArray());
	}
}
internal sealed class StrokeGeometry : ElementBase9
{
	internal sealed class AngleConverter : ResolverNode
	{
		private string label;

		private readonly int propertyId;

		public AngleConverter(int propertyId)
			: base(propertyId)
		{
			this.propertyId = propertyId;
		}

		public string GetLabel()
		{
			return label;
		}

		public void SetLabel(string value)
		{
			label = value;
		}

		/// <summary>
		/// Ids 315, 318 and 319 are built from the parsed label. Every other id wraps the value's
		/// own result.
		/// </summary>
		public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
		{
			int id = propertyId;
			if (id != 315 && id != 318 && id != 319)
			{
				return new StrokeGeometry(value.__na0ba9654c4432c8d4b8ad9cf(), propertyId);
			}
			return new StrokeGeometry(ParseAngle(GetLabel()), propertyId);
		}

		/// <summary>
		/// Checks three unit suffixes in turn, and the first one found wins. The number is the text
		/// before the suffix. Text that can't be parsed gives 0, and text without any of the
		/// suffixes also gives 0, since it is never parsed.
		/// </summary>
		private float ParseAngle(string text)
		{
			float angle = 0f;
			int unitIndex = text.IndexOf(StringDecoder2.GetString(1580381897), StringComparison.OrdinalIgnoreCase);
			if (unitIndex != -1)
			{
				if (!float.TryParse(text.Substring(0, unitIndex), out angle))
				{
					return 0f;
				}
				return angle;
			}
			unitIndex = text.IndexOf(StringDecoder2.GetString(1580381891), StringComparison.OrdinalIgnoreCase);
			if (unitIndex != -1)
			{
				if (!float.TryParse(text.Substring(0, unitIndex), out angle))
				{
					return 0f;
				}
				// Converts radians to degrees. For example, 3.14159 becomes about 180.
				return (float)(angle * 180.0 / Math.PI);
			}
			unitIndex = text.IndexOf(StringDecoder2.GetString(1580381909), StringComparison.OrdinalIgnoreCase);
			if (unitIndex != -1)
			{
				if (!float.TryParse(text.Substring(0, unitIndex), out angle))
				{
					return 0f;
				}
				// This multiplies by 0.9, so 100 becomes 90.
				return (float)(angle * 0.9);
			}
			return angle;
		}
	}

	private int styleIndex;

	private BlockValue brush;

	private float miterLimit;

	public override int GetCount()
	{
		return base.GetCount();
	}

	/// <summary>
	/// Only the brush is set here, so the miter limit stays 0. The other constructor leaves the
	/// brush null.
	/// </summary>
	public StrokeGeometry(BlockValue brush, int styleIndex)
	{
		SetStyleIndex(styleIndex);
		SetBrush(brush);
	}

	public StrokeGeometry(float miterLimit, int styleIndex)
	{
		SetStyleIndex(styleIndex);
		SetMiterLimit(miterLimit);
	}

	public int GetStyleIndex()
	{
		return styleIndex;
	}

	public void SetStyleIndex(int value)
	{
		styleIndex = value;
	}

	public BlockValue GetBrush()
	{
		return brush;
	}

	public void SetBrush(BlockValue value)
	{
		brush = value;
	}

	public float GetMiterLimit()
	{
		return miterLimit;
	}

	public void SetMiterLimit(float value)
	{
		miterLimit = value;
	}
}
internal abstract class ExtentAwareNode : ShapeElement
{
	private BlockValue extent;

	/// <summary>
	/// The base identity is read first, then the extent property is resolved from the same context.
	/// </summary>
	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
		extent = context.alau(PropertyId.PR_EXTENT).__na0ba9654c4432c8d4b8ad9cf();
	}

	public BlockValue GetExtent()
	{
		return extent;
	}
}
internal sealed class BoundsCopier : FontDescriptor3
{
	/// <summary>
	/// Builds new FontDescriptor and FontSpec objects for the fallback, regular and bold faces, so
	/// those are not shared with the source. The base font is assigned as returned, not rebuilt.
	/// </summary>
	public BoundsCopier(FontDescriptor3 source)
	{
		ValidationHelpers.ThrowIfNull(source, StringDecoder2.GetString(1580727387));
		fallbackFont = new FontDescriptor(source.__n6cdce38f661f260b31143e51());
		FontSpec face = source.__n1c7238c48100baea1a3909b7();
		regularFace = new FontSpec(face.avse(), face.avsf(), face.avsb());
		face = source.GetBoldFace();
		boldFace = new FontSpec(face.avse(), face.avsf(), face.avsb());
		baseFont = source.GetBaseFont();
		isSynthetic = source.IsSynthetic();
	}
}
internal sealed class PackedHeader3 : BinaryRecord10
{
	private short mid;

	private long extra;

	private int high;

	private short low;

	internal short GetMid()
	{
		return mid;
	}

	internal void SetMid(short value)
	{
		mid = value;
	}

	internal long GetExtra()
	{
		return extra;
	}

	internal void SetExtra(long value)
	{
		extra = value;
	}

	internal int GetHigh()
	{
		return high;
	}

	internal void SetHigh(int value)
	{
		high = value;
	}

	internal short GetLow()
	{
		return low;
	}

	internal void SetLow(short value)
	{
		low = value;
	}

	/// <summary>
	/// Bits 0 to 3 hold low, bits 4 to 15 hold mid and bits 16 and up hold high. For 0x00120034,
	/// low is 4, mid is 3 and high is 18. A second 32-bit value fills extra.
	/// </summary>
	protected override void ReadContent(BinaryReader reader)
	{
		long header = BinaryHelper.ReadUInt32(reader);
		SetLow((short)(header & 0xF));
		SetMid((short)((header >> 4) & 0xFFF));
		SetHigh((int)(header >> 16));
		SetExtra(BinaryHelper.ReadUInt32(reader));
	}

	/// <summary>
	/// Packs the three parts back into the same bit positions used by ReadContent, then writes
	/// extra as the second 32-bit value.
	/// </summary>
	protected override void WriteContent(BinaryWriter writer)
	{
		long header = GetHigh() << 16 | GetMid() << 4 | GetLow();
		BinaryHelper.WriteInt32(writer, header);
		BinaryHelper.WriteInt32(writer, GetExtra());
	}
}
