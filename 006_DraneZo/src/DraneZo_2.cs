/*
 * Several unrelated document-conversion helpers sit side by side here. A font descriptor is filled
 * from a font entry and can store the font's embedded data through a content sink. A section grid
 * reader turns sprm operands into grid settings. Other pieces cover big-endian packed-integer
 * reads, an SVG marker transform, CSS keyword properties with their registries, a negation
 * operator, an AES PDF exporter, and a label shape. The largest piece is an image task that
 * renders sized items into numbered PNG files next to a target file name. Every descriptor exposes
 * its values through a pair of entry-building methods, and those methods read only what earlier
 * calls have stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using DraneZo;

/// <summary>
/// Holds one font's properties, filled by Populate, and hands them out as descriptor entries. Call
/// Populate before either Build method, because otherwise most fields are still null.
/// </summary>
internal sealed class FontDescriptor7 : IResources
{
	private string fontName;

	private byte[] records;

	private ByteValue format;

	private BoolFlagValue flagValue;

	private ParameterSet3 parameters;

	private string altName;

	private ElementAttributes attributes;

	private FontFamilyProperty fontFamily = new FontFamilyProperty();

	private PitchElement pitch = new PitchElement();

	public FontDescriptor7()
	{
	}

	public string GetAltName()
	{
		return altName;
	}

	public void SetAltName(string value)
	{
		altName = value;
	}

	public string GetFontName()
	{
		return fontName;
	}

	public void SetFontName(string value)
	{
		fontName = value;
	}

	/// <summary>
	/// Fills every field from the entry. The embedded-data step runs only when a sink and a media
	/// record are given, the record length is uint.MaxValue, and a content stream exists.
	/// </summary>
	internal void Populate(FontEntry2 entry, ContentSink sink, MediaRecord media)
	{
		// A null or empty secondary name keeps any font name set earlier through SetFontName.
		if (entry.GetSecondaryName() != null && entry.GetSecondaryName().Length > 0)
		{
			fontName = entry.GetSecondaryName();
		}
		records = entry.GetRecords().ciwn();
		format = new ByteValue(entry.GetFormat());
		// A state not listed below leaves fontFamily as its newly constructed default. The same
		// holds for pitch in the later mode switch.
		switch (entry.GetOptions().GetState())
		{
		case PackedFlagsRecord2.StateKind.hlm:
			fontFamily.SetFontFamily(FontFamilyProperty.WfontFamilyType.Decorative);
			break;
		case PackedFlagsRecord2.StateKind.hlo:
			fontFamily.SetFontFamily(FontFamilyProperty.WfontFamilyType.Modern);
			break;
		case PackedFlagsRecord2.StateKind.hlq:
			fontFamily.SetFontFamily(FontFamilyProperty.WfontFamilyType.Roman);
			break;
		case PackedFlagsRecord2.StateKind.hlp:
			fontFamily.SetFontFamily(FontFamilyProperty.WfontFamilyType.Swiss);
			break;
		case PackedFlagsRecord2.StateKind.hln:
			fontFamily.SetFontFamily(FontFamilyProperty.WfontFamilyType.Script);
			break;
		case PackedFlagsRecord2.StateKind.hlr:
			fontFamily.SetFontFamily(FontFamilyProperty.WfontFamilyType.Auto);
			break;
		}
		// The stored boolean is the inverse of the options flag.
		flagValue = new BoolFlagValue(!entry.GetOptions().GetFlag());
		switch (entry.GetOptions().GetKind())
		{
		case PackedFlagsRecord2.ModeKind.hlr:
			pitch.SetPitchType(PitchElement.WpitchEltType.Default);
			break;
		case PackedFlagsRecord2.ModeKind.hls:
			pitch.SetPitchType(PitchElement.WpitchEltType.Fixed);
			break;
		case PackedFlagsRecord2.ModeKind.hlu:
			pitch.SetPitchType(PitchElement.WpitchEltType.Variable);
			break;
		}
		parameters = new ParameterSet3();
		// The six parameters are built from the six consecutive 32-bit words of the header, in
		// order.
		parameters.SetPrimary(new UintValue(BitConverter.ToUInt32(entry.GetHeaderBytes(), 0)));
		parameters.SetSecondary(new UintValue(BitConverter.ToUInt32(entry.GetHeaderBytes(), 4)));
		parameters.SetTertiary(new UintValue(BitConverter.ToUInt32(entry.GetHeaderBytes(), 8)));
		parameters.SetQuaternary(new UintValue(BitConverter.ToUInt32(entry.GetHeaderBytes(), 12)));
		parameters.SetQuinary(new UintValue(BitConverter.ToUInt32(entry.GetHeaderBytes(), 16)));
		parameters.SetSenary(new UintValue(BitConverter.ToUInt32(entry.GetHeaderBytes(), 20)));
		altName = entry.GetPrimaryName();
		// The alternate name is capped at 31 characters. A 40-character primary name keeps only
		// its first 31.
		if (altName.Length > 31)
		{
			altName = altName.Substring(0, 31);
		}
		// When this block is skipped, attributes stays null but is still emitted by
		// BuildLinkEntries.
		if (sink != null && media != null && media.GetLength() == uint.MaxValue && media.ContentStream != null)
		{
			attributes = new ElementAttributes();
			// The stream is rewound so that the two header words are read from offset 0.
			media.ContentStream.Position = 0L;
			BinaryReader reader = new BinaryReader(media.ContentStream);
			uint end = reader.ReadUInt32();
			uint length = reader.ReadUInt32();
			// The data sits just before the end offset. With end = 1000 and length = 200, reading
			// starts at 800 and covers bytes 800 to 999.
			reader.BaseStream.Position = end - length;
			byte[] data = reader.ReadBytes((int)length);
			string secondaryName;
			string primaryName;
			// The sink returns the two names under which the data is registered, and those names
			// are stored on attributes.
			sink.GetOrAddImage(altName, data, out secondaryName, out primaryName);
			attributes.SetSecondaryName(secondaryName);
			attributes.SetPrimaryName(primaryName);
		}
	}

	/// <summary>
	/// Produces a single entry that carries the truncated alternate name.
	/// </summary>
	public ItemDescriptor2[] BuildEntries()
	{
		ItemDescriptor2[] array = new ItemDescriptor2[1];
		array[0] = new ItemDescriptor2(StringDecoder2.GetString(1580696750), altName);
		return array;
	}

	/// <summary>
	/// The records entry is added only when records is non-null. Every other entry is added even if
	/// its value was never set.
	/// </summary>
	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580720044), fontName));
		if (records != null)
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580720034), new DataBlob(records)));
		}
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580725533), format));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697115), fontFamily));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580720048), flagValue));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719682), pitch));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719702), parameters));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719720), attributes));
		return list.ToArray();
	}
}
/// <summary>
/// Base for records that carry an integer index next to the id passed to RecordBase. Subclasses
/// supply a kind name.
/// </summary>
internal abstract class SizedElementBase : RecordBase
{
	protected int indexValue;

	internal abstract string GetKindName();

	protected SizedElementBase(long id, int index)
		: base(id)
	{
		indexValue = index;
	}

	public int GetIndexValue()
	{
		return indexValue;
	}
}
/// <summary>
/// Thin wrapper over a BinaryStreamReader that adds widened reads and big-endian packed integers.
/// </summary>
internal sealed class BinaryValueReader
{
	private readonly BinaryStreamReader reader;

	internal BinaryValueReader(BinaryStreamReader reader)
	{
		this.reader = reader;
	}

	/// <summary>
	/// Widens one unsigned byte to a short, so the result is always 0 to 255. ReadPaddedByte below
	/// reads in exactly the same way.
	/// </summary>
	internal short ReadByteAsShort()
	{
		return reader.ReadByte();
	}

	internal ushort ReadUInt16Value()
	{
		return reader.ReadUInt16();
	}

	internal short ReadPaddedByte()
	{
		return reader.ReadByte();
	}

	/// <summary>
	/// Reads width * count bytes and folds each group of width bytes into one int, most significant
	/// byte first. With width 2 and bytes 0x12 0x34, the result is 0x1234.
	/// </summary>
	internal int[] ReadPackedInts(short width, int count)
	{
		int[] array = new int[count];
		byte[] bytes = reader.ReadBytes(width * count);
		for (int i = 0; i < count; i++)
		{
			for (int j = 0; j < width; j++)
			{
				array[i] |= bytes[i * width + j];
				// The shift is skipped after the last byte of a group, so no trailing zero byte is
				// added. With a width above 4, the leading bytes are shifted out of the int.
				if (width - j - 1 > 0)
				{
					array[i] <<= 8;
				}
			}
		}
		return array;
	}

	internal BinaryStreamReader GetReader()
	{
		return reader;
	}

	internal CodeTable7 CreateSubReader()
	{
		return new CodeTable7(this);
	}
}
/// <summary>
/// Builds the transform for an SVG marker. It maps the marker's viewBox onto a rectangle at the
/// origin whose size is the converted marker width and height, honoring preserveAspectRatio.
/// </summary>
internal sealed class MarkerRenderer2 : IPrinter
{
	public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
	{
		SvgMarkerElement marker = (SvgMarkerElement)canvas.GetElement();
		float width = (float)CssValueConverter.ConvertUnit(marker.MarkerWidth.AnimVal, canvas, StringDecoder2.GetString(1580724628)).bbms(TagKind.Option15);
		float height = (float)CssValueConverter.ConvertUnit(marker.MarkerHeight.AnimVal, canvas, StringDecoder2.GetString(1580725828)).bbms(TagKind.Option15);
		IPathBuilder4 builder = SvgMatrix.MatrixAccessor.GetMatrix(GeometryHelpers.ComputeViewBoxTransform(marker.ViewBox.AnimVal, GeometryFactory.CreateVector4(0f, 0f, width, height), marker.PreserveAspectRatio.AnimVal));
		// Radius and angle on the returned builder are reset to zero after the view-box matrix is
		// applied.
		builder.SetRadius(0f);
		builder.SetAngle(0f);
		return builder;
	}
}
internal sealed class ArrayItemCreator : FloatSupportBase
{
	/// <summary>
	/// Requires at least one parsed float, because the first value becomes the vertical line
	/// target.
	/// </summary>
	protected override PathSeg __n8422befc387bcf210241da3d()
	{
		return new VerticalLinetoSegment(floatValues[0]);
	}
}
/// <summary>
/// Collects section document-grid settings from sprm entries. The grid type starts as NullValue
/// until a matching sprm is read.
/// </summary>
internal sealed class DocGridSettings : IResources
{
	internal enum WdocGridValue
	{
		[Description("default")]
		Default,
		[Description("lines")]
		Lines,
		[Description("linesAndChars")]
		Lines_and_chars,
		[Description("snapToChar")]
		Snap_to_chars,
		[Description("null value")]
		NullValue
	}

	private CounterValue2 linePitch;

	private CounterValue2 charSpace;

	private WdocGridValue gridType = WdocGridValue.NullValue;

	public DocGridSettings()
	{
	}

	/// <summary>
	/// Returns false only for operations it does not handle. Each handled operand is read as a
	/// little-endian Int16 from the first two bytes.
	/// </summary>
	internal bool TryReadGridSetting(SprmEntry entry)
	{
		bool result = true;
		SprmOperation operation = (SprmOperation)entry.GetSprm().ewso();
		switch (operation)
		{
		case SprmOperation.sprmSClm:
			// The numeric codes do not follow enum order: 1 maps to Lines_and_chars and 2 maps to
			// Lines. Any code other than 0 to 3 leaves gridType unchanged, yet the method still
			// returns true.
			switch (BitConverter.ToInt16(entry.ToBytes(), 0))
			{
			case 0:
				gridType = WdocGridValue.Default;
				break;
			case 1:
				gridType = WdocGridValue.Lines_and_chars;
				break;
			case 2:
				gridType = WdocGridValue.Lines;
				break;
			case 3:
				gridType = WdocGridValue.Snap_to_chars;
				break;
			}
			break;
		case SprmOperation.sprmSDxtCharSpace:
			charSpace = new CounterValue2(BitConverter.ToInt16(entry.ToBytes(), 0));
			break;
		case SprmOperation.sprmSDyaLinePitch:
			linePitch = new CounterValue2(BitConverter.ToInt16(entry.ToBytes(), 0));
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Always returns three entries. Line pitch and character space are null if their sprms were
	/// never read.
	/// </summary>
	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		list.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580698809), gridType));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719909), linePitch));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719925), charSpace));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}
/// <summary>
/// Read-only CSS value that wraps a measurement. Its text is the measurement's ToString, and
/// assigning CSSText throws through ThrowHelper.
/// </summary>
internal sealed class CssStyleWrapper : CssValue3
{
	private IMeasurement style;

	public override string CSSText
	{
		get
		{
			return GetStyle().ToString();
		}
		set
		{
			ThrowHelper.ThrowError9();
		}
	}

	public CssStyleWrapper(IMeasurement value)
		: base(3)
	{
		SetStyle(value);
	}

	internal IMeasurement GetStyle()
	{
		return style;
	}

	private void SetStyle(IMeasurement value)
	{
		style = value;
	}
}
internal sealed class ValueValidator : ReferenceParser
{
	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580377640);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ect;
	}

	/// <summary>
	/// Null or empty names are rejected at once. Each of the two recognized names appends one
	/// function value built from a parsed color, and any other name returns false.
	/// </summary>
	protected override bool HandleUnknownDirective(string name, CssValueList values, IMeasurement measurement)
	{
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}
		if (name == StringDecoder2.GetString(1580377654))
		{
			values.AddItem(new CssFunctionValue(ColorParser.eknl(StringDecoder2.GetString(1580719449)), null));
			return true;
		}
		if (name == StringDecoder2.GetString(1580377822))
		{
			values.AddItem(new CssFunctionValue(ColorParser.eknl(StringDecoder2.GetString(1580669776)), null));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resolution is delegated entirely to the base ExpandArguments.
	/// </summary>
	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		return ExpandArguments(element, engine, boundary, declaration, value, index);
	}
}
/// <summary>
/// Keyword property with a two-entry registry. Its initial value is the first registered keyword's
/// value.
/// </summary>
internal sealed class ElementRegistry : ResolverBase4
{
	private static Registry2<CssValue3> registry;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580726010);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.eug;
	}

	[SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afni;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return registry;
	}

	/// <summary>
	/// The optional parse is tried first, and the base computation runs only when that parse
	/// returns null.
	/// </summary>
	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		CssValue3 result = ParseOptionalValue(measurement, engine);
		if (result == null)
		{
			result = base.ComputeValue(measurement, engine);
		}
		NotSupportedWriter primitive = result as NotSupportedWriter;
		// Negative lengths are rejected. For example, -2px throws the exception built from its CSS
		// text, while 0 passes.
		if (primitive != null && (primitive is CssLength || primitive is CssLength3))
		{
			if (primitive.GetFloatValue(primitive.PrimitiveType) < 0f)
			{
				throw CharUtils.DuplicateName(primitive.CSSText);
			}
		}
		return result;
	}

	/// <summary>
	/// The registry is static and filled once, so every instance shares the same keyword mapping.
	/// </summary>
	static ElementRegistry()
	{
		registry = new Registry2<CssValue3>();
		registry.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
		registry.fauj(StringDecoder2.GetString(1580410908), ValueCatalog.Palette.agqq);
	}
}
/// <summary>
/// Keyword property with three registered values. Its initial value is the one registered third.
/// </summary>
internal sealed class StyleRegistry2 : NamedValueParser
{
	private static Registry2<CssValue3> registry;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580376193);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.eum;
	}

	[SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.agqd;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return registry;
	}

	static StyleRegistry2()
	{
		registry = new Registry2<CssValue3>();
		registry.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
		registry.fauj(StringDecoder2.GetString(1580411328), ValueCatalog.Palette.agqc);
		registry.fauj(StringDecoder2.GetString(1580411349), ValueCatalog.Palette.agqd);
	}
}
internal sealed class NegateOperator : ValidatedArgumentBase
{
	public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
	{
		// Pops one value, negates it as a double, and pushes the result. An input of 3 leaves -3
		// on the stack.
		stack.Push((StackValue)(-(double)stack.Pop()));
	}
}
internal sealed class AesPdfExporter : DocumentEncryptor
{
	/// <summary>
	/// The base setup runs before encryption is applied. The method returns true whatever the base
	/// call returned.
	/// </summary>
	public override bool Initialize(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction action)
	{
		base.Initialize(writer, format, document, flag, action);
		ApplyEncryption(5, CryptoAlgorithm.AESx128, string.Format(StringDecoder2.GetString(1581096943), StringDecoder2.GetString(1581096865), StringDecoder2.GetString(1581096861)));
		return true;
	}
}
/// <summary>
/// Serializable label element with text, a size, and a font. Its bounds are the inherited position
/// combined with the stored size.
/// </summary>
[Serializable]
internal sealed class LabelShape2 : Element2
{
	/// <summary>
	/// One static default font is created once, and every new label shares that same instance until
	/// SetFont replaces it.
	/// </summary>
	private static readonly TextFont DefaultFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), 12f, FontStyle.Regular);

	private string text;

	private SizeF size;

	private TextFont font = DefaultFont;

	public LabelShape2(PointF position, string name, SizeF size)
		: base(position, name)
	{
		this.size = size;
	}

	/// <summary>
	/// Leaves the size at zero width and height and the text null.
	/// </summary>
	public LabelShape2()
	{
	}

	public SizeF GetSize()
	{
		return size;
	}

	public void SetSize(SizeF value)
	{
		size = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public TextFont GetFont()
	{
		return font;
	}

	public void SetFont(TextFont value)
	{
		font = value;
	}

	public override void __n8434553e4cedd6c23429b2a2(NodeVisitor8 visitor)
	{
		visitor.VisitYt(this);
	}

	public override void __n8434553e4cedd6c23429b2a2(ElementRenderer4 renderer)
	{
		renderer.__ndcbea14c404638a15771f881(this);
	}

	/// <summary>
	/// Returns this label whatever type is requested.
	/// </summary>
	public override Node5 GetByType(Type type)
	{
		return this;
	}

	[SpecialName]
	public override RectangleF GetBounds()
	{
		return new RectangleF(GetPosition(), size);
	}
}
/// <summary>
/// Settings for bitmap output, with a default format of Png and a resolution of 96.
/// </summary>
internal sealed class ImageOptions4 : ProcessingNode
{
	private BitmapFormat format = BitmapFormat.Png;

	private SizeWrapper source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float resolution;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RenderQuality? transparentColor;

	/// <summary>
	/// Every other constructor chains here, so each one starts at resolution 96 before its own
	/// arguments are applied.
	/// </summary>
	public ImageOptions4()
	{
		SetResolution(96f);
	}

	public ImageOptions4(BitmapFormat format)
		: this()
	{
		this.format = format;
	}

	public ImageOptions4(SizeWrapper source)
		: this()
	{
		this.source = source;
	}

	public ImageOptions4(BitmapFormat format, SizeWrapper source)
		: this()
	{
		this.format = format;
		this.source = source;
	}

	[SpecialName]
	public override string DisplayName()
	{
		return StringDecoder2.GetString(1581225812);
	}

	public BitmapFormat GetFormat()
	{
		BitmapFormat result = format;
		return result;
	}

	public void SetFormat(BitmapFormat value)
	{
		format = value;
	}

	public SizeWrapper GetSource()
	{
		SizeWrapper result = source;
		return result;
	}

	public void SetSource(SizeWrapper value)
	{
		source = value;
	}

	public float GetResolution()
	{
		return resolution;
	}

	public void SetResolution(float value)
	{
		resolution = value;
	}

	public RenderQuality? GetTransparentColor()
	{
		return transparentColor;
	}

	public void SetTransparentColor(RenderQuality? value)
	{
		transparentColor = value;
	}
}
internal sealed class ZeroCheckFilter : BoolExpression<ScopeContext2>
{
	/// <summary>
	/// True only when the context's count is exactly zero.
	/// </summary>
	public override bool Evaluate222(ScopeContext2 context)
	{
		return context.GetCountH() == 0;
	}
}
/// <summary>
/// Creates content writers and passes itself to each writer. Subclasses can override CreateWriter,
/// and Default supplies a shared base instance.
/// </summary>
internal class WriterFactory
{
	public static readonly WriterFactory Default = new WriterFactory();

	protected internal virtual ContentWriter4 CreateWriter(TextWriter writer)
	{
		return new ContentWriter4(writer, this);
	}
}
/// <summary>
/// Renders queued sized items to PNG files whose names derive from the target file name, and
/// records each item in the bounded cache. Set the pool and the cache through their setters before
/// calling Refresh.
/// </summary>
internal sealed class ImageSaveTask : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
	private QueuedPool<SizedItem> pool;

	private BoundedCache<SizedItem> cache;

	private string fileName;

	internal ImageSaveTask(string fileName)
	{
		this.fileName = fileName;
	}

	[SpecialName]
	public QueuedPool<SizedItem> __n1b503b388ccc51f94add7132()
	{
		return pool;
	}

	[SpecialName]
	public void SetCollection(QueuedPool<SizedItem> value)
	{
		pool = value;
	}

	[SpecialName]
	public BoundedCache<SizedItem> __neeeee5004814b9e5252cbdcd()
	{
		return cache;
	}

	[SpecialName]
	public void SetEntries(BoundedCache<SizedItem> value)
	{
		cache = value;
	}

	[SpecialName]
	public int Order()
	{
		return int.MaxValue;
	}

	public void OnPageSaved(int pageNumber)
	{
	}

	/// <summary>
	/// These checks run before the try block, so a missing pool or cache throws without closing the
	/// cache.
	/// </summary>
	public void Refresh()
	{
		if (pool == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224717));
		}
		if (cache == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224749));
		}
		try
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
			KeyValuePair<int, SizedItem> entry;
			// Keeps taking items until the pool returns key -1 or a null item.
			while ((entry = pool.TakeNext()).Key != -1 && entry.Value != null)
			{
				// The path is the file name without its last extension, a decoded infix, the item
				// key, and a decoded suffix. "out.pdf" with key 3 starts with "out" and then 3. A
				// name with no dot throws here, and the catch below forwards that error to the
				// cache.
				string baseName = fileName.Substring(0, fileName.LastIndexOf('.'));
				string path = baseName + StringDecoder2.GetString(1581165222) + entry.Key + StringDecoder2.GetString(1580695772);
				SaveImage(entry.Value, path);
				cache.Write(new AnnotationId(entry.Key), entry.Value, StringDecoder2.GetString(1581165241) + entry.Key, this);
			}
		}
		catch (Exception ex)
		{
			// Any failure goes to the cache instead of propagating, and the finally block still
			// closes the cache and writes the closing trace entry.
			cache.OnError(ex);
		}
		finally
		{
			cache.Close();
			TraceLog.WriteEntry(StringDecoder2.GetString(1581165370), this);
		}
	}

	/// <summary>
	/// Numbers files from 1 by list position, whereas Refresh numbers them by pool key.
	/// </summary>
	internal static void SaveAll(IList<SizedItem> items, string fileName)
	{
		for (int i = 0; i < items.Count; i++)
		{
			SizedItem item = items[i];
			string baseName = fileName.Substring(0, fileName.LastIndexOf('.'));
			string path = baseName + StringDecoder2.GetString(1581165222) + (i + 1) + StringDecoder2.GetString(1580695772);
			SaveImage(item, path);
		}
	}

	private static void SaveImage(SizedItem item, string path)
	{
		// The image takes the item's rounded width and height. The renderer, context, and image
		// are disposed in reverse order of creation.
		using (ManagedImage image = new ManagedImage(item.GetRoundedWidth(), item.GetRoundedHeight()))
		{
			using (GraphicsContext2 context = new GraphicsContext2(image))
			{
				using (ElementRenderer4 renderer = new ElementRenderer4(null))
				{
					// Text quality and bicubic interpolation are set before rendering, so that
					// they affect the drawn output.
					context.InitializeTextQuality();
					context.GetGraphics().InterpolationMode = InterpolationMode.HighQualityBicubic;
					renderer.eqon(item, context.GetGraphics(), image.GetBitmap());
					image.SaveAs(path, ImageKind2.Png);
				}
			}
		}
	}
}
internal sealed class PlaceholderCommand : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580655668);
	}

	/// <summary>
	/// Only the end hook does work: it loads bindings for this element. The other two hooks are
	/// empty.
	/// </summary>
	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
	{
	}

	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
