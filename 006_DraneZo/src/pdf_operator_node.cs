/*
 * Collects several small types a document renderer uses. They cover running a color operator
 * against the canvas's image processor, reading a big-endian XYZ color chunk and a fixed label and
 * code table, and a display-settings object whose members are read, written and invoked through
 * integer ids. A font wrapper caches fields from a configuration table and shares that table and
 * its code-point list with every font derived from it. The rest is an SVG symbol element with
 * lazily built attributes, a number formatter, a numbered reference parser and a deserializer
 * whose overloads all lead to one typed entry point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Operators;
using Operator = DraneZo.Operator;

internal sealed class SetAdvancedColorOperatorFactory : ValueListBase
{
	/// <summary>
	/// The image processor comes from the graphics state of the renderer's canvas. BuildNode must
	/// run first because its result is passed to RemoveNode together with the same processor and
	/// renderer.
	/// </summary>
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		IImageProcessor processor = renderer.GetCanvas().GetGraphicsState().GetImageProcessor();
		IDataSource2 dataSource = BuildNode(renderer.GetContent(), processor);
		RemoveNode(dataSource, processor, renderer);
	}

	/// <summary>
	/// Each call returns a new SetAdvancedColor operator bound to the given index and to this
	/// factory.
	/// </summary>
	public override Operator GetOperator(int index)
	{
		return new SetAdvancedColor(index, this);
	}
}

internal sealed class ToggleStateValue : IReadable
{
	/// <summary>
	/// Set only by the constructor; nothing in this class changes it afterwards.
	/// </summary>
	private bool value;

	public ToggleStateValue(bool value)
	{
		this.value = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetValue()
	{
		return value;
	}
}

internal sealed class ColorOperandReader : TableStyleBase
{
	private Point3 color;

	public override void Deserialize(BigEndianReader6 reader)
	{
		// The tag is read and checked before the payload, so a chunk of the wrong kind throws
		// before its remaining words are consumed.
		tag = (ChunkTag)(int)reader.ReadUInt32BigEndian();
		ValidateKind();
		reserved = reader.ReadUInt32BigEndian();
		// Each component is a big-endian 16.16 fixed-point number: the unsigned word is
		// reinterpreted as a signed int and divided by 65536. For example, 0x00010000 gives 1.0
		// and 0xFFFF0000 becomes -65536, giving -1.0.
		color.X = (int)reader.ReadUInt32BigEndian() / 65536f;
		color.Y = (int)reader.ReadUInt32BigEndian() / 65536f;
		color.Z = (int)reader.ReadUInt32BigEndian() / 65536f;
	}

	protected override void ValidateKind()
	{
		// Only the Xyz tag is accepted; any other tag raises InvalidFormatException.
		if (tag == ChunkTag.Xyz)
		{
			return;
		}
		throw new InvalidFormatException();
	}

	public Point3 GetColorValue()
	{
		return color;
	}
}

internal sealed class LookupTable7
{
	private static string[] labels;

	private static int[] codes;

	static LookupTable7()
	{
		labels = new string[3] { StringDecoder2.GetString(1581188254), StringDecoder2.GetString(1580714667), StringDecoder2.GetString(1581188271) };
		// Codes line up with labels by position, so the enum's integer value picks both.
		codes = new int[3] { -1, 0, 1 };
	}

	public static string GetLabel(OutputFormat format)
	{
		// The enum value is used directly as an array index, so only values 0 to 2 are valid;
		// anything else throws IndexOutOfRangeException. For example, the format with value 2 maps
		// to code 1.
		return labels[(int)format];
	}

	public static int GetCode(OutputFormat format)
	{
		return codes[(int)format];
	}
}

/// <summary>
/// The fields are exposed to a dynamic member layer by integer ids. The same id selects the same
/// field in every read, write and invoke override below, and unknown ids fall through to the base
/// class.
/// </summary>
internal sealed class DisplaySettings : DynamicMemberBase
{
	public double Threshold;

	public string Label;

	public bool IsVisible;

	public bool IsHidden;

	public double MinValue;

	public double MaxValue;

	public object Source;

	public DisplaySettings()
	{
		ResetDefaults(this);
	}

	protected static void ResetDefaults(DisplaySettings settings)
	{
		// A threshold of 0.5 and -1.0 for both bounds are the starting values; the label starts as
		// the same string that IsDefaultLabel treats as default.
		settings.Threshold = 0.5;
		settings.MinValue = -1.0;
		settings.MaxValue = -1.0;
		settings.IsVisible = false;
		settings.IsHidden = false;
		settings.Source = null;
		settings.Label = StringDecoder2.GetString(1579437345);
	}

	public bool Matches(DisplaySettings other)
	{
		// Only MinValue, Threshold and Label take part in the comparison; MaxValue, both flags and
		// Source are ignored. A null argument throws NullReferenceException.
		if (MinValue == other.MinValue && Threshold == other.Threshold)
		{
			return other.Label == Label;
		}
		return false;
	}

	public bool IsDefaultLabel()
	{
		// Returns true if Label equals either of two fixed strings. The first is the one
		// ResetDefaults assigns, so a freshly built instance reports true.
		if (Label != StringDecoder2.GetString(1579437345))
		{
			return Label == StringDecoder2.GetString(1579437366);
		}
		return true;
	}

	public string GetLabelSuffix()
	{
		// Takes Label from index 2 onward, passing an empty optional length to SubstringOptional.
		return StringFunctions.SubstringOptional(Label, 2, default(OptionalValue<int>));
	}

	public void LoadFrom(object source)
	{
		// Reads four named members from an arbitrary object and converts each one. MinValue and
		// MaxValue are not loaded here, and the object itself is kept in Source.
		Label = StringOps.ToText(StringOps.GetMember(source, StringDecoder2.GetString(1580696711), 1247572323, true));
		IsVisible = StringOps.ToBoolean(StringOps.GetMember(source, StringDecoder2.GetString(1579435059), 188008091, true));
		Threshold = StringOps.GetDouble(source, StringDecoder2.GetString(1581119378), 858822994, true);
		IsHidden = StringOps.ToBoolean(StringOps.GetMember(source, StringDecoder2.GetString(1579435200), 1585596047, true));
		Source = source;
	}

	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		// This is the numeric write path: each case stores the value and returns it unchanged. Id
		// 848053268 boxes the double into Source, while the boolean and label ids are not handled
		// here and go to the base class.
		switch (id)
		{
		case 848053268:
			Source = value;
			return value;
		case 89:
			MaxValue = (double)value;
			return value;
		case 88:
			MinValue = (double)value;
			return value;
		case 858822994:
			Threshold = (double)value;
			return value;
		default:
			return base.GetDoubleWithFlag(name, id, value, flag);
		}
	}

	public override object SetValueWithFlag(string name, int id, object value, bool flag)
	{
		// This is the object write path: values are converted through StringOps before being
		// stored, and the original object is returned.
		switch (id)
		{
		case 848053268:
			Source = value;
			return value;
		case 89:
			MaxValue = (double)StringOps.ToNumber(value);
			return value;
		case 88:
			MinValue = (double)StringOps.ToNumber(value);
			return value;
		case 320256687:
			IsHidden = StringOps.ToBoolean(value);
			return value;
		case 1692828347:
			IsVisible = StringOps.ToBoolean(value);
			return value;
		case 1569317187:
			Label = StringOps.ToText(value);
			return value;
		case 858822994:
			Threshold = (double)StringOps.ToNumber(value);
			return value;
		default:
			return base.SetValueWithFlag(name, id, value, flag);
		}
	}

	public override object GetFlags(string name, int id, bool first, bool second, bool third)
	{
		// Nested range tests on the id narrow the search before the equality checks. The four ids
		// that return a TargetMethodBinding are the same ids Invoke dispatches, so a caller can
		// fetch a binding and later invoke it.
		if (id <= 616759660)
		{
			if (id <= 252212074)
			{
				if (id == 88)
				{
					return MinValue;
				}
				if (id == 89)
				{
					return MaxValue;
				}
				if (id == 252212074)
				{
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579422811), 252212074);
				}
			}
			else
			{
				if (id == 320256687)
				{
					return IsHidden;
				}
				if (id == 516464981)
				{
					// Unlike the other method ids, this one evaluates IsDefaultLabel at once and
					// returns the result.
					return IsDefaultLabel();
				}
				if (id == 616759660)
				{
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579437561), 616759660);
				}
			}
		}
		else if (id <= 848053268)
		{
			if (id == 803375136)
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579437551), 803375136);
			}
			if (id == 848053268)
			{
				return Source;
			}
		}
		else
		{
			if (id == 1119197257)
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579437511), 1119197257);
			}
			if (id == 1569317187)
			{
				return Label;
			}
			if (id == 1692828347)
			{
				return IsVisible;
			}
			// 858822994 is larger than 848053268, so Threshold is found in this last branch.
			if (id == 858822994)
			{
				return Threshold;
			}
		}
		return base.GetFlags(name, id, first, second, third);
	}

	public override double GetNumberWithFlags(string name, int id, bool first, bool second)
	{
		switch (id)
		{
		case 88:
			return MinValue;
		case 89:
			return MaxValue;
		case 848053268:
			// Source is an object, so it is converted through StringOps.ToNumber rather than cast.
			return (double)StringOps.ToNumber(Source);
		case 858822994:
			return Threshold;
		default:
			return base.GetNumberWithFlags(name, id, first, second);
		}
	}

	public override object Invoke(string name, int id, object[] args)
	{
		if (id <= 616759660)
		{
			if (id == 252212074)
			{
				// args[0] must be a DisplaySettings; any other type throws InvalidCastException.
				return Matches((DisplaySettings)args[0]);
			}
			if (id == 616759660)
			{
				return IsDefaultLabel();
			}
		}
		else if (id != 803375136)
		{
			if (id == 1119197257)
			{
				// LoadFrom returns nothing, so the invocation yields null.
				LoadFrom(args[0]);
				return null;
			}
		}
		else
		{
			return GetLabelSuffix();
		}
		return base.Invoke(name, id, args);
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		// These eight member names are registered before the base class adds its own.
		names.Add(StringDecoder2.GetString(1580483588));
		names.Add(StringDecoder2.GetString(1580565922));
		names.Add(StringDecoder2.GetString(1580565930));
		names.Add(StringDecoder2.GetString(1579437451));
		names.Add(StringDecoder2.GetString(1579437470));
		names.Add(StringDecoder2.GetString(1579437487));
		names.Add(StringDecoder2.GetString(1580723133));
		names.Add(StringDecoder2.GetString(1581119378));
		base.SetHandler(names);
	}
}

internal sealed class FontWrapper : FontBase3
{
	/// <summary>
	/// The same list instance is passed to every wrapper made by CreateDerived, so a code point
	/// added through any derived font appears in all of them.
	/// </summary>
	private List<uint> codePoints = new List<uint>();

	private ConfigTable source;

	private ConfigTable outlineSource;

	private int glyphCount;

	private int unitsPerEm;

	private string familyName;

	private string variant;

	private string styleName;

	private string[] aliases;

	private Dictionary<string, IPointSample> tables;

	private FontReference font;

	private PageFlags flags;

	private System.Drawing.Drawing2D.Matrix transform;

	private bool isDerived;

	private bool? optionalFlag;

	private bool isLocked;

	internal FontWrapper(ConfigTable table)
	{
		source = table;
		Load(table);
	}

	/// <summary>
	/// Wraps an existing font reference in a new FontDictionary built around its clone, loads
	/// fields from that dictionary and computes unitsPerEm. Only after that is the font field
	/// replaced by the reference that was passed in.
	/// </summary>
	internal FontWrapper(FontReference fontReference)
	{
		string fontName = CreateFontName(fontReference.GetFont(), fontReference.GetFontSpec());
		source = new FontDictionary(fontReference.Clone(), fontName, null, null, null, null, -1, false);
		Load(source);
		ComputeUnitsPerEm();
		font = fontReference;
	}

	private static string CreateFontName(System.Drawing.Font nativeFont, TextFont fontSpec)
	{
		// Neither argument affects the result; every font gets the same fixed name.
		return StringDecoder2.GetString(1580665019);
	}

	private void Load(ConfigTable table)
	{
		glyphCount = table.GetInt(StringDecoder2.GetString(1580472787));
		familyName = table.GetName(StringDecoder2.GetString(1580571882));
		if (familyName == null)
		{
			// A second key is tried only when the first family-name entry is missing.
			familyName = table.GetName(StringDecoder2.GetString(1580212172));
		}
		// unitsPerEm keeps its default of 0 when the table has no such entry.
		if (table.GetElement(StringDecoder2.GetString(1580211343)) != null)
		{
			unitsPerEm = ((CodeToken)table.GetElement(StringDecoder2.GetString(1580211343))).GetCode();
		}
		styleName = table.GetString(StringDecoder2.GetString(1580211363));
		ArrayNode aliasNode = table.GetNode(StringDecoder2.GetString(1580571784));
		if (aliasNode != null)
		{
			aliases = aliasNode.ToStringArray();
		}
		// The cast throws if the element has another type; a missing element leaves flags null and
		// isLocked false.
		flags = (PageFlags)table.GetElement(StringDecoder2.GetString(1580212074));
		if (flags != null)
		{
			isLocked = flags.GetIsLocked();
		}
		// outlineSource and variant stay null unless the descriptor child table exists.
		ConfigTable descriptor = table.GetChildTable(StringDecoder2.GetString(1580211329));
		if (descriptor != null)
		{
			outlineSource = descriptor.GetChildTable(StringDecoder2.GetString(1580211727));
			variant = descriptor.GetString(StringDecoder2.GetString(1580211991));
		}
		ConfigTable info = table.GetChildTable(StringDecoder2.GetString(1580571656));
		if (info != null)
		{
			// optionalFlag stays null unless both the info table and this entry exist;
			// HasOptionalFlag reports exactly that.
			ProtocolMessage flagEntry = info.GetElement(StringDecoder2.GetString(1580229647));
			if (flagEntry != null)
			{
				optionalFlag = ((SerializableFlag)flagEntry).GetEnabled();
			}
		}
		// isDerived reflects only whether this child table is present.
		if (table.GetChildTable(StringDecoder2.GetString(1580212034)) != null)
		{
			isDerived = true;
		}
		ConfigTable tableEntries = table.GetChildTable(StringDecoder2.GetString(1580572541));
		if (tableEntries != null)
		{
			tables = new Dictionary<string, IPointSample>();
			// Keys must be StringLiteral values, entries whose value is not an IPointSample are
			// skipped, and a repeated name would make Dictionary.Add throw.
			foreach (ProtocolMessage key in tableEntries.GetEntries().GetKeys())
			{
				string name = ((StringLiteral)key).GetText();
				ProtocolMessage value = tableEntries.GetEntries()[key];
				if (value is IPointSample sample)
				{
					tables.Add(name, sample);
				}
			}
		}
		// This element must be present and must be a StateOperator, otherwise the cast or the call
		// throws. The transform is taken from the font it yields.
		font = ((StateOperator)table.GetElement(StringDecoder2.GetString(1580211350))).GetState();
		transform = font.GetTransform();
	}

	private void ComputeUnitsPerEm()
	{
		float size = font.GetFontSpec().GetSize();
		// The value is not read from font metrics. It is the sum of the font name's hash, the
		// size's hash and the style's integer value, so fonts that differ in any of these usually
		// get different numbers.
		unitsPerEm = font.GetFontSpec().GetFontName().GetHashCode() + size.GetHashCode() + (int)font.GetFontSpec().GetStyle();
		// The result is written back into the source table, which derived wrappers share, so each
		// derived wrapper overwrites this entry.
		source.SetEntry(StringDecoder2.GetString(1580211343), new CodeToken(unitsPerEm));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GlyphCount()
	{
		return glyphCount;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int UnitsPerEm()
	{
		return unitsPerEm;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string FamilyName()
	{
		// Fallback order: the family name from the table, then the name in the font spec, then the
		// native font's name; if none is available an exception is thrown.
		if (familyName != null)
		{
			return familyName;
		}
		if (font != null)
		{
			return font.GetFontSpec().GetFontName();
		}
		if (NativeFont() != null)
		{
			return NativeFont().Name;
		}
		throw new System.Exception(StringDecoder2.GetString(1580229661));
	}

	public string GetVariant()
	{
		return variant;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string StyleName()
	{
		return styleName;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string[] Aliases()
	{
		return aliases;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Dictionary<string, IPointSample> Tables()
	{
		return tables;
	}

	public PageFlags GetMetadata()
	{
		return flags;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override TextFont GetGlyphMetrics()
	{
		return font.GetFontSpec();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override void SetGlyphMetrics(TextFont fontSpec)
	{
		font.SetFontSpec(fontSpec);
	}

	internal void ApplyFontInfo(TextFont fontSpec)
	{
		font.SetFontSpec(fontSpec);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Drawing.Font NativeFont()
	{
		return font.GetFont();
	}

	internal FontReference GetInnerFont()
	{
		return font;
	}

	internal ConfigTable GetSource()
	{
		return source;
	}

	public Dictionary<string, object> GetSourceAttributes()
	{
		return source.ToDictionary();
	}

	public bool HasCustomFlag()
	{
		// True only when the entry exists and is nonzero; SetCustomFlag writes 2 for enabled and 0
		// for disabled.
		return source.GetElement(StringDecoder2.GetString(1580572613)) != null && source.GetInt(StringDecoder2.GetString(1580572613)) != 0;
	}

	public void SetCustomFlag(bool enabled)
	{
		if (enabled)
		{
			source.SetEntry(StringDecoder2.GetString(1580572613), new IntegerValue6(2));
		}
		else
		{
			source.SetEntry(StringDecoder2.GetString(1580572613), new IntegerValue6(0));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Drawing.Drawing2D.Matrix Transform()
	{
		return transform;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override float Size()
	{
		// Size reports the font's vertical scale rather than the size stored in the font spec.
		return font.GetVerticalScale();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Drawing.FontStyle Style()
	{
		return font.GetFontSpec().GetStyle();
	}

	public override FontBase3 Derive(float size)
	{
		// Each Derive overload asks the inner font for a derived reference and wraps it through
		// CreateDerived, which shares this wrapper's table and code points.
		FontReference derived = font.Derive(size);
		return CreateDerived(derived, size);
	}

	public override FontBase3 Derive(System.Drawing.FontStyle style)
	{
		FontReference derived = font.Derive(style);
		return CreateDerived(derived, -1f);
	}

	public override FontBase3 Derive(float size, System.Drawing.FontStyle style)
	{
		FontReference derived = font.Derive(size, style);
		return CreateDerived(derived, -1f);
	}

	public override FontBase3 Derive(System.Drawing.Drawing2D.Matrix matrix)
	{
		FontReference derived = font.Derive(matrix);
		return CreateDerived(derived, font.GetVerticalScale());
	}

	public override float GetCharWidth(char character)
	{
		return font.MeasureCharWidth(character);
	}

	public override System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y)
	{
		return font.GetGlyphPath(character, x, y);
	}

	public string GetSubfamilyName()
	{
		// Reads the same child key that Load uses for the info table; the entry must be a
		// ConfigTable or the cast throws.
		ProtocolMessage entry = source.GetElement(StringDecoder2.GetString(1580571656));
		if (entry != null)
		{
			return ((ConfigTable)entry).GetString(StringDecoder2.GetString(1580229664));
		}
		return null;
	}

	public override FontBase3 Clone()
	{
		// The inner font is cloned, but the source table and code-point list stay shared with this
		// wrapper.
		FontReference cloned = font.Clone();
		return CreateDerived(cloned, font.GetVerticalScale());
	}

	internal void AddCodePoints(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			char character = text[i];
			AddCodePoint(character);
		}
	}

	internal void AddCodePoint(char character)
	{
		// Each UTF-16 char is widened to uint, so a surrogate pair is stored as two separate
		// units. For example, "aab" adds only 97 and 98 because Contains skips the repeat.
		uint item = character;
		if (!codePoints.Contains(item))
		{
			codePoints.Add(item);
		}
	}

	internal List<uint> GetCodePoints()
	{
		return codePoints;
	}

	internal ConfigTable GetOutlineSource()
	{
		return outlineSource;
	}

	internal bool IsDerived()
	{
		return isDerived;
	}

	internal bool HasOptionalFlag()
	{
		return optionalFlag.HasValue;
	}

	public bool IsLocked()
	{
		return isLocked;
	}

	private FontWrapper CreateDerived(FontReference derivedFont, float scale)
	{
		// The table constructor reruns Load on the shared source first. The object initializer
		// then runs after the constructor and replaces font, transform and codePoints, and finally
		// ComputeUnitsPerEm uses the derived font and writes its value into the shared table.
		FontWrapper wrapper = new FontWrapper(source)
		{
			font = derivedFont,
			transform = derivedFont.GetTransform(),
			codePoints = codePoints
		};
		wrapper.ComputeUnitsPerEm();
		return wrapper;
	}
}

internal class EncoderOptions
{
	/// <summary>
	/// This class never assigns the field, so it stays null until a subclass sets it.
	/// </summary>
	protected System.Drawing.Imaging.EncoderParameters encoderParameters;

	public System.Drawing.Imaging.EncoderParameters GetEncoderParameters()
	{
		return encoderParameters;
	}
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGSymbolElement")]
[Scope(ElementKind.Window)]
internal sealed class SymbolElement : SvgGraphicsElement, ISvgStylable
{
	private RectAnimator viewBox;

	private AspectRatioParser preserveAspectRatio;

	public MappingState ViewBox
	{
		get
		{
			// The animator is created on first access and reused afterwards.
			if (viewBox == null)
			{
				viewBox = new RectAnimator(this, StringDecoder2.GetString(1580391376));
			}
			return viewBox.GetTypedValue();
		}
	}

	public AnimatedPreserveAspectRatio PreserveAspectRatio
	{
		get
		{
			// Built lazily the same way as the view box, so repeated reads share one parser.
			if (preserveAspectRatio == null)
			{
				preserveAspectRatio = new AspectRatioParser(this);
			}
			return preserveAspectRatio.GetTypedValue();
		}
	}
}

internal sealed class FloatFormatter2 : TypedHandler<SvgNumber>
{
	public override string Format(SvgNumber number, TextState2 state)
	{
		// The text state is ignored; only the float value is serialized.
		return SerializerRegistry.Serialize<float>(number.Value);
	}
}

internal sealed class NumberedReference2 : FlaggedTextBase
{
	private int index;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197600);
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public override int Parse(string text)
	{
		ParseFlag(text);
		// Text longer than three characters has its first two characters and its last character
		// removed, and the middle is parsed as an int. For example, "ab12c" has length 5,
		// Substring(2, 2) gives "12" and index becomes 12. Shorter text gives 0, and non-numeric
		// middles throw FormatException.
		if (text.Length > 3)
		{
			index = int.Parse(text.Substring(2, text.Length - 1 - 2));
		}
		else
		{
			index = 0;
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		bool enabled = true;
		// Only index 1 disables the flag; every other index, including 0, enables it.
		if (index == 1)
		{
			enabled = false;
		}
		context.GetFontState().SetFlag(enabled, flag);
	}

	public override string ToString()
	{
		// The index is substituted into a fixed template before the result is passed to
		// FormatOutput.
		string text = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197626).Replace(StringDecoder2.GetString(1580711850), index.ToString());
		return FormatOutput(text);
	}
}

internal sealed partial class Deserializer : IDeserializer
{
	private readonly IChainedReader chainedReader;

	private Deserializer(IChainedReader reader)
	{
		// A null reader throws ArgumentNullException. The constructor is private, so Create is the
		// only way to get an instance.
		if (reader != null)
		{
			chainedReader = reader;
			return;
		}
		throw new ArgumentNullException(StringDecoder2.GetString(1579433980));
	}

	public static Deserializer Create(IChainedReader reader)
	{
		return new Deserializer(reader);
	}

	public object DeserializeFromReader(TextReader reader)
	{
		// Every overload ends in DeserializeTypedNode, and object is used as the target type when
		// none is given.
		return DeserializeTypedReader(reader, typeof(object));
	}

	public object DeserializeTypedString(string text, Type type)
	{
		using StringReader reader = new StringReader(text);
		// The using declaration disposes the StringReader once deserialization returns.
		return DeserializeTypedReader(reader, type);
	}

	public object DeserializeTypedReader(TextReader reader, Type type)
	{
		return DeserializeTypedNode(new ReaderSource(reader), type);
	}

	public T Deserialize<T>(IStyleSource source)
	{
		// The result is cast to T, which throws InvalidCastException on a type mismatch, or
		// NullReferenceException when the result is null and T is a value type.
		return (T)DeserializeTypedNode(source, typeof(T));
	}

	public object DeserializeFromNode(IStyleSource source)
	{
		return DeserializeTypedNode(source, typeof(object));
	}
}
