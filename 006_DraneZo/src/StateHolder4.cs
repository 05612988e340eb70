/*
 * Collects several small, independent types: a binary record whose payload is read or written only
 * while a short flag set through IShortSink is positive, an inclusive RGB color range, a scale
 * resource rendered through a StreamTableWriter, page and type-filter operators run against an
 * ExecutionContext, a serializable font reference, a dash style mapping, a settings holder, a
 * tagged indexed value, and a byte stream that encrypts each byte with a running key register. The
 * types do not call one another here. FontReference alone keeps static state, a measuring format
 * and a font loader, that all its instances share.
 */
using System;
using System.IO;

/// <summary>
/// Carries one PayloadData whose serialization is gated by payloadFlag. IShortSink.Write replaces
/// the flag, so a value of zero or below makes both ReadContent and WriteContent skip the payload,
/// leaving the reader or writer untouched.
/// </summary>
internal sealed class StateHolder4 : BinaryRecord10, IShortSink
{
	/// <summary>
	/// Starts at 1, so a fresh instance reads and writes its payload until Write supplies another
	/// value.
	/// </summary>
	private short payloadFlag = 1;

	private PayloadData payload = new PayloadData();

	public PayloadData GetPayload() { return payload; }

	public void SetPayload(PayloadData value) { payload = value; }

	/// <summary>
	/// ReadContent and WriteContent test the same flag, so a record written with the payload
	/// skipped must be read with the flag also zero or below.
	/// </summary>
	protected override void ReadContent(System.IO.BinaryReader reader)
	{
		if (payloadFlag > 0)
		{
			payload.ReadFrom(reader);
		}
	}

	protected override void WriteContent(System.IO.BinaryWriter writer)
	{
		if (payloadFlag > 0)
		{
			payload.__nc8fb41e595cffe61f801d7f9(writer);
		}
	}

	public void Write(short value) { payloadFlag = value; }

	public StateHolder4() { }
} // class StateHolder4

/// <summary>
/// Inclusive range of RGB values, built either around a color with a dither margin or from two
/// explicit end colors. ContainsColor never examines alpha.
/// </summary>
internal sealed class ColorRange2
{
	private readonly System.Drawing.Color lowerBound;

	private readonly System.Drawing.Color upperBound;

	public ColorRange2(IGraphicsFactory factory, System.Drawing.Color sourceColor, int ditherAmount)
	{
		// Color.IsEmpty is true only for an unset Color, so an unset color is rejected while a
		// real black still passes.
		if (sourceColor.IsEmpty)
		{
			throw new System.ArgumentNullException(
				StringDecoder2.GetString(1580462681));
		}

		// Each channel is moved by ditherAmount and clamped into 0..255. For example, R 250 with
		// dither 10 gives a lower bound of 240 and an upper bound of 255, since 260 is clamped.
		// The three-argument FromArgb makes both bounds fully opaque.
		lowerBound = System.Drawing.Color.FromArgb(
			System.Math.Max(sourceColor.R - ditherAmount, 0),
			System.Math.Max(sourceColor.G - ditherAmount, 0),
			System.Math.Max(sourceColor.B - ditherAmount, 0));

		upperBound = System.Drawing.Color.FromArgb(
			System.Math.Min(sourceColor.R + ditherAmount, 255),
			System.Math.Min(sourceColor.G + ditherAmount, 255),
			System.Math.Min(sourceColor.B + ditherAmount, 255));
	}

	public ColorRange2(System.Drawing.Color start, System.Drawing.Color end)
	{
		if (start.IsEmpty)
		{
			throw new System.ArgumentNullException(
				StringDecoder2.GetString(1580462674));
		}

		if (end.IsEmpty)
		{
			throw new System.ArgumentNullException(
				StringDecoder2.GetString(1580462695));
		}

		// Both colors are stored as given, with no per-channel ordering check. If start exceeds
		// end on any channel, ContainsColor returns false for every color.
		lowerBound = start;
		upperBound = end;
	}

	internal System.Drawing.Color GetLowerBound() { return lowerBound; }

	internal System.Drawing.Color GetUpperBound() { return upperBound; }

	/// <summary>
	/// Checks red, then green, then blue against both bounds inclusively, returning false at the
	/// first channel outside. With bounds (240,0,0) to (255,10,10), the color (245,5,10) is inside,
	/// while (239,5,5) fails at red.
	/// </summary>
	public bool ContainsColor(System.Drawing.Color sourceColor)
	{
		System.Drawing.Color color;
		if (sourceColor.R < (color = GetLowerBound()).R)
		{
			return false;
		}

		if (sourceColor.R > (color = GetUpperBound()).R)
		{
			return false;
		}

		if (sourceColor.G < (color = GetLowerBound()).G)
		{
			return false;
		}

		if (sourceColor.G <= (color = GetUpperBound()).G &&
			sourceColor.B >= (color = GetLowerBound()).B &&
			sourceColor.B <= (color = GetUpperBound()).B)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Mixes the two bounds with the 397 multiplier and XOR, so swapping lower and upper generally
	/// changes the hash.
	/// </summary>
	public override int GetHashCode()
	{
		System.Drawing.Color color = lowerBound;
		return (color.GetHashCode() * 397) ^ upperBound.GetHashCode();
	}
} // class ColorRange2

/// <summary>
/// Resource of kind ExtGState holding horizontal and vertical scale factors, both 1 by default.
/// Render emits them as named entries, and equality depends on the two floats alone.
/// </summary>
internal sealed class ScaledPaint : ItemBase
{
	private float scaleX = 1f;

	private float scaleY = 1f;

	internal ScaledPaint(RenderContext4 context) : base(context) { }

	public override void Render(StreamTableWriter writer)
	{
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580246358));

		// When the layout host is enabled, both scale entries get the same fixed decoded value.
		// The stored scaleX and scaleY reach the output only when it is disabled.
		if (layoutHost.IsEnabled())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580246369), StringDecoder2.GetString(1580670058));
			writer.WriteNameValue(StringDecoder2.GetString(1580246395), StringDecoder2.GetString(1580670058));
		}
		else
		{
			writer.WriteNameFloat(StringDecoder2.GetString(1580246369), scaleX);
			writer.WriteNameFloat(StringDecoder2.GetString(1580246395), scaleY);
		}

		writer.WriteEndArray();
		writer.WriteEnd();
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		if ((object)this == obj)
		{
			return true;
		}

		// An exact runtime type match is required first, so the cast in IsEqualTo's call cannot
		// fail.
		if (obj.GetType() != GetType())
		{
			return false;
		}

		return IsEqualTo((ScaledPaint)obj);
	}

	internal bool IsEqualTo(ScaledPaint other)
	{
		if (other == null)
		{
			return false;
		}

		// Plain float comparison: 0f and -0f count as equal. A NaN scale on either side makes two
		// distinct instances unequal.
		if (scaleX != other.scaleX)
		{
			return false;
		}

		return scaleY == other.scaleY;
	}

	internal override ResourceKind GetCategory() { return ResourceKind.ExtGState; }

	internal float GetScaleX() { return scaleX; }

	internal void SetScaleX(float value) { scaleX = value; }

	internal float GetScaleY() { return scaleY; }

	internal void SetScaleY(float value) { scaleY = value; }
} // class ScaledPaint

/// <summary>
/// Base for expression nodes that carry a fill identifier. The field is internal, so code in the
/// same assembly may set it directly.
/// </summary>
internal abstract class FillableResource : ExpressionNode2
{
	internal IdentifierExpression2 fill;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public IdentifierExpression2 GetFill() { return fill; }
} // class FillableResource

/// <summary>
/// Binary record holding a source table and a list of ShortArrayRecord items. Its two long
/// arguments go straight to the base constructor.
/// </summary>
internal sealed class SourcedRange : BinaryRecordBase
{
	private GlyphRangeTable source;

	private System.Collections.Generic.List<ShortArrayRecord> items =
		new System.Collections.Generic.List<ShortArrayRecord>();

	public GlyphRangeTable GetSource() { return source; }

	/// <summary>
	/// ToArray builds a new array on each call, so callers can change the result without touching
	/// the list, at the cost of a copy per call.
	/// </summary>
	public ShortArrayRecord[] GetItems() { return items.ToArray(); }

	internal SourcedRange(long a, long b) : base(a, b) { }
} // class SourcedRange

[System.Serializable]
internal sealed class PageSettings2 : ItemCollection21
{
	/// <summary>
	/// Holds a fixed 612 by 792 size for every instance. This includes instances built by the
	/// serialization constructor, because field initializers run before any constructor body.
	/// </summary>
	internal readonly System.Drawing.Size pageSize = new System.Drawing.Size(612, 792);
	public PageSettings2() { }

	/// <summary>
	/// Reads nothing from the serialization data; the object depends only on its field initializer.
	/// </summary>
	public PageSettings2(
		System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{ }

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580225548);
	}

	/// <summary>
	/// Applies pageSize to the context through SetSize and always reports success.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		this.SetSize(context, pageSize);
		return true;
	}
} // class PageSettings2

/// <summary>
/// Operator whose parameterless constructor limits allowedTypes to SerializableFlag.
/// </summary>
[System.Serializable]
internal sealed class TypeFilter : OperatorSet
{
	private bool initialized = false;

	public TypeFilter()
	{
		// initialized is false here in every new instance, so the parameterless constructor always
		// fills allowedTypes. The serialization constructor below skips this step.
		if (!initialized)
		{
			this.InitializeAllowedTypes();
			initialized = true;
		}
	}

	public TypeFilter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581231702);
	}

	private void InitializeAllowedTypes()
	{
		this.allowedTypes = new System.Type[]
		{
			typeof(SerializableFlag)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		// The result of PeekTmr is discarded, and Process returns true regardless.
		context.PeekTmr();

		return true;
	}
} // class TypeFilter

[System.Serializable]
internal sealed class MetadataWriter3 : ByteReaderBase
{
	private bool initialized = false;

	public MetadataWriter3()
	{
		if (!initialized)
		{
			this.InitializeAllowedTypes();
			initialized = true;
		}
	}

	public MetadataWriter3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

	private void InitializeAllowedTypes()
	{
		this.allowedTypes = new System.Type[]
		{
			typeof(NumericValue3)
		};
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581234068);
	}

	public override bool Process(ExecutionContext context)
	{
		// aidc is static, so this assignment changes the value seen by every ByteReaderBase
		// instance. The last Process call to run wins.
		ByteReaderBase.aidc = context.PeekSsp().GetEnabled();
		return true;
	}
} // class MetadataWriter3

/// <summary>
/// Pairs a TextFont description with a GDI+ Font and a transform matrix. Neither font object is
/// serialized directly. Instead, deserialization rebuilds them from the name, link, size, style,
/// substitution flag and six matrix elements written by GetObjectData, so the keys must stay
/// matched in both places.
/// </summary>
[System.Serializable]
internal sealed class FontReference : System.Runtime.Serialization.ISerializable
{
	[System.NonSerialized]
	private TextFont textFont;

	[System.NonSerialized]
	private System.Drawing.Font font;

	/// <summary>
	/// Identity by default. MeasureCharWidth, GetVerticalScale and GetGlyphPath use the absolute
	/// values of elements 0 and 3.
	/// </summary>
	private System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix();

	/// <summary>
	/// When true, LoadFont takes the GDI+ font from the shared fontLoader instead of looking up the
	/// family by name.
	/// </summary>
	private bool substituted = false;

	private static readonly System.Drawing.StringFormat measureFormat;
	private static TemporaryFontLoader fontLoader;

	/// <summary>
	/// Builds state shared by all instances: a copy of the typographic format that also measures
	/// trailing spaces, used when glyph outlines are added, and the loader used for fallback fonts.
	/// </summary>
	static FontReference()
	{
		measureFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
		fontLoader = new TemporaryFontLoader();

#pragma warning disable CA1416
		measureFormat.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
#pragma warning restore CA1416
	}

	/// <summary>
	/// Loads the GDI+ font immediately. If loading throws, the exception is swallowed and font
	/// stays null.
	/// </summary>
	public FontReference(TextFont metrics, bool distribute)
	{
		textFont = metrics;
		substituted = distribute;

		LoadFont();
	}

	/// <summary>
	/// Keeps the supplied GDI+ font and does not call LoadFont, so substituted stays false.
	/// </summary>
	public FontReference(System.Drawing.Font font, TextFont fontMetrics)
	{
		textFont = fontMetrics;
		this.font = font;
	}

	public FontReference(
		System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{
		transform = new System.Drawing.Drawing2D.Matrix();
		substituted = false;

		// The keys read here match those GetObjectData writes. A missing key makes
		// SerializationInfo.GetValue throw, which fails deserialization.
		var familyName = (string)info.GetValue(
			StringDecoder2.GetString(1580593294),
			typeof(string));

		var fontLink = (string)info.GetValue(
			StringDecoder2.GetString(1581233263),
			typeof(string));

		var emSize = (float)info.GetValue(
			StringDecoder2.GetString(1580436115),
			typeof(float));

		var style = (int)info.GetValue(
			StringDecoder2.GetString(1580438873),
			typeof(int));

		substituted = (bool)info.GetValue(
			StringDecoder2.GetString(1581233272),
			typeof(bool));

		var matrix = (float[])info.GetValue(
			StringDecoder2.GetString(1581233167),
			typeof(float[]));

		// The stored array needs at least six elements, as Matrix.Elements produces.
		transform = new System.Drawing.Drawing2D.Matrix(
			matrix[0], matrix[1],
			matrix[2], matrix[3],
			matrix[4], matrix[5]);

		textFont = FontFactory5.GetInstance2().CreateFormat(
			familyName,
			emSize,
			(System.Drawing.FontStyle)style,
			(string)null);

		// A substituted font is rebuilt from the cached settings for fontLink only when the
		// factory resolved a different family name and the stored name is not the one decoded
		// special name. Otherwise the factory result stands.
		if (substituted &&
			(!familyName.Equals(textFont.GetFontName())) &&
			(!familyName.Equals(
				StringDecoder2.GetString(1580665056))))
		{
			var fontSettings = FontCache2.GetCached(fontLink);
			textFont = new TextFont(emSize, (System.Drawing.FontStyle)style, fontSettings);
		}

		LoadFont();
	}

	/// <summary>
	/// Resolves the GDI+ font at 1 point. GetGlyphPath passes font.SizeInPoints to AddString and
	/// then scales the outline by the vertical matrix factor.
	/// </summary>
	private void LoadFont()
	{
		// Any failure, including one from the fallback loader, is swallowed, leaving font at
		// whatever was last assigned, possibly null.
		try
		{
			if (substituted)
			{
				this.LoadFallbackFont(textFont);
				return;
			}

			font = new System.Drawing.Font(textFont.GetFontName(), 1.0f, textFont.GetStyle(), System.Drawing.GraphicsUnit.Point);

			// GDI+ reports a different family when the requested name cannot be matched. A name
			// mismatch therefore switches to the fallback loader rather than keeping that family.
			if (!font.FontFamily.Name.Equals(textFont.GetFontName()))
			{
				this.LoadFallbackFont(textFont);
			}
		}
		catch (System.Exception)
		{
			// ignored
		}
	}

	/// <summary>
	/// Writes the six values read back by the serialization constructor; the matrix goes out as its
	/// six-element Elements array.
	/// </summary>
	public void GetObjectData(
		System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{
		info.AddValue(
			StringDecoder2.GetString(1580593294),
			textFont.GetFontName(),
			typeof(string));

		info.AddValue(
			StringDecoder2.GetString(1581233263),
			textFont.GetFont().GetAuthor(),
			typeof(string));

		info.AddValue(
			StringDecoder2.GetString(1580436115),
			textFont.GetSize(),
			typeof(float));

		info.AddValue(
			StringDecoder2.GetString(1580438873),
			(int)textFont.GetStyle(),
			typeof(int));

		info.AddValue(
			StringDecoder2.GetString(1581233167),
			transform.Elements,
			typeof(float[]));

		info.AddValue(
			StringDecoder2.GetString(1581233272),
			substituted,
			typeof(bool));
	}

	/// <summary>
	/// Builds the replacement before disposing the old font, so a throw from the loader or the Font
	/// constructor leaves the previous font in place.
	/// </summary>
	private void LoadFallbackFont(TextFont metrics)
	{
		var family = fontLoader.GetFontFamily(metrics);
		var fallback = new System.Drawing.Font(family, 1.0f, metrics.GetStyle());
		font?.Dispose();
		font = fallback;
	}

	public TextFont GetFontSpec()
	{
		var result = textFont;
		return result;
	}

	public void SetFontSpec(TextFont value)
	{
		textFont = value;
	}

	public System.Drawing.Drawing2D.Matrix GetTransform()
	{
		var result = transform;
		return result;
	}

	public void SetTransform(System.Drawing.Drawing2D.Matrix value)
	{
		transform = value;
	}

	/// <summary>
	/// Keeps style, underlying font data, the substitution flag and a copy of the transform,
	/// changing only the size.
	/// </summary>
	public FontReference Derive(float emSize)
	{
		var result = this.CloneWithSize(emSize);
		return result;
	}

	/// <summary>
	/// Unlike the size and matrix overloads, this one passes neither the transform nor the
	/// substitution flag to the factory.
	/// </summary>
	public FontReference Derive(System.Drawing.FontStyle style)
	{
		var result = FontFactory5.GetInstance2()
			.CreateFont(textFont.GetFontName(), textFont.GetSize(), style);
		return result;
	}

	public FontReference Derive(float headingFontSize, System.Drawing.FontStyle style)
	{
		var result = FontFactory5.GetInstance2()
			.CreateFont(textFont.GetFontName(), headingFontSize, style);
		return result;
	}

	/// <summary>
	/// The given matrix object itself is stored, not a copy, so later changes to it show through
	/// the result.
	/// </summary>
	public FontReference Derive(System.Drawing.Drawing2D.Matrix matrix)
	{
		var result = this.CloneWithSize(textFont.GetSize());
		result.SetTransform(matrix);
		return result;
	}

	public System.Drawing.Font GetFont()
	{
		return font;
	}

	public void SetFont(System.Drawing.Font value)
	{
		font = value;
	}

	/// <summary>
	/// Scales the TextFont advance by the absolute horizontal factor. For example, advance 5 with
	/// element 0 equal to -2 gives 10, so a mirrored transform still yields a positive width.
	/// </summary>
	public float MeasureCharWidth(char c)
	{
		var advance = textFont.GetCharWidth(c);
		var result = advance * System.Math.Abs(transform.Elements[0]);
		return result;
	}

	public float GetVerticalScale()
	{
		var result = System.Math.Abs(transform.Elements[3]);
		return result;
	}

	/// <summary>
	/// Adds the glyph outline at the origin, flips and scales it by the vertical factor, lifts it
	/// by the scaled ascent limit, and then moves it to (x, y). Example: TextFont size 12 over an
	/// underlying size of 1000, with limit 800 and vertical factor 12, gives scale 0.012 and ascent
	/// 800 × 0.012 × 12 / 12 = 9.6.
	/// </summary>
	public System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char c, float x, float y)
	{
		var glyphPath = new System.Drawing.Drawing2D.GraphicsPath();
		glyphPath.AddString(new string(c, 1), font.FontFamily, (int)font.Style, font.SizeInPoints,
			new System.Drawing.PointF(0, 0), measureFormat);

		var sizeInDevice = System.Math.Abs(transform.Elements[3]);
		var scale = textFont.GetSize() / textFont.GetFont().GetSize();

		// Underlying sizes above 2048 skip the size ratio and use a scale of 1.
		if (textFont.GetFont().GetSize() > 2048)
		{
			scale = 1.0f;
		}

		var ascent = textFont.GetFont().GetLimit() * (scale * sizeInDevice / textFont.GetSize());

		// The negative Y scale flips the outline against GDI+'s downward Y axis. The three
		// transforms must run in this order so that the ascent and position offsets are not
		// themselves scaled.
		glyphPath.Transform(new System.Drawing.Drawing2D.Matrix(sizeInDevice, 0.0f, 0.0f, -sizeInDevice, 0.0f, 0.0f));
		glyphPath.Transform(new System.Drawing.Drawing2D.Matrix(1.0f, 0.0f, 0.0f, 1.0f, 0.0f, ascent));
		glyphPath.Transform(new System.Drawing.Drawing2D.Matrix(1.0f, 0.0f, 0.0f, 1.0f, x, y));

		var result = glyphPath;
		return result;
	}

	internal bool IsSubstituted()
	{
		var result = substituted;
		return result;
	}

	/// <summary>
	/// The new instance runs LoadFont in its constructor; that font is then disposed and replaced
	/// by this instance's font. Original and clone therefore share one GDI+ Font, and disposing it
	/// through either affects both. Only the transform is cloned.
	/// </summary>
	private FontReference CloneWithSize(float emSize)
	{
		var metrics = new TextFont(emSize, textFont.GetStyle(), textFont.GetFont());

		var clone = new FontReference(metrics, substituted);

		clone.SetTransform(transform.Clone());
		clone.font?.Dispose();
		clone.SetFont(font);

		var result = clone;
		return result;
	}

	internal FontReference Clone()
	{
		var result = this.CloneWithSize(textFont.GetSize());
		return result;
	}

	/// <summary>
	/// Disposes the loader shared by every FontReference and creates a new one; later fallback
	/// loads in all instances use the new loader.
	/// </summary>
	internal static void ResetFontCache()
	{
		fontLoader.Dispose();
		fontLoader = new TemporaryFontLoader();
	}
} // class FontReference

/// <summary>
/// Maps the context's DashKind onto a GDI+ DashStyle and hands the result to the state's bcoo.
/// </summary>
internal sealed class DashStyleRule : GuardedOperation
{
	protected override void Execute()
	{
		StyleSource source = GetContext() as StyleSource;
		System.Drawing.Drawing2D.DashStyle dashStyle;
		switch (source.gybj())
		{
			case DashKind.Solid:
				dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				break;
			case DashKind.Dash:
				dashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				break;
			case DashKind.Dot:
				dashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				break;
			case DashKind.DashDot:
				dashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				break;
			case DashKind.DashDotDot:
				dashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				break;
			// Unlisted values below zero are cast straight through to DashStyle, while unlisted
			// values of zero or more fall back to Solid.
			default:
				if ((int)source.gybj() < 0)
				{
					dashStyle = (System.Drawing.Drawing2D.DashStyle)source.gybj();
				}
				else
				{
					dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				}
				break;
		}

		GetState().bcoo(dashStyle);
	}
} // class DashStyleRule

/// <summary>
/// Mutable holder of numeric codec parameters and six integer tables, read and written through
/// paired get and set methods with no validation.
/// </summary>
internal sealed class CodecSettings
{
	private bool enabled;

	private int count;

	private int index;

	private int width;

	private int height;

	private ContextBase3 owner;

	/// <summary>
	/// The tables start as shared SharedDefaults arrays, and the getters return the stored array
	/// itself. Writing into a returned array before any setter runs therefore changes that shared
	/// default.
	/// </summary>
	private int[] firstTable = SharedDefaults.EmptyIndexes2;

	private int[] secondTable = SharedDefaults.EmptyIndexes3;

	private int[] thirdTable = SharedDefaults.EmptyIndexes4;

	private int[] fourthTable = SharedDefaults.EmptyIndexes5;

	private int[] fifthTable = SharedDefaults.EmptyIndexes6;

	private int[] sixthTable = SharedDefaults.EmptyIndexes7;

	private double ratio = 0.039625;

	private int depth = 7;

	private int minDepth = 1;

	/// <summary>
	/// maxDepth and limit default to -1, and ticks to long.MinValue; nothing in this class reads
	/// these values.
	/// </summary>
	private int maxDepth = -1;

	private int limit = -1;

	private double tolerance = 0.06;

	private long ticks = long.MinValue;

	internal CodecSettings(ContextBase3 owner) { this.owner = owner; }

	/// <summary>
	/// Leaves owner null until SetOwner is called.
	/// </summary>
	public CodecSettings() { }

	public int[] GetFirstTable() { return firstTable; }

	public void SetFirstTable(int[] value) { firstTable = value; }

	/// <summary>
	/// Copies the list, so later changes to the list do not reach the table.
	/// </summary>
	internal void SetFirstTable(System.Collections.Generic.List<int> values) { firstTable = values.ToArray(); }

	public int[] GetSecondTable() { return secondTable; }

	public void SetSecondTable(int[] value) { secondTable = value; }

	public int[] GetThirdTable() { return thirdTable; }

	public void SetThirdTable(int[] value) { thirdTable = value; }

	public int[] GetFourthTable() { return fourthTable; }

	public void SetFourthTable(int[] value) { fourthTable = value; }

	public int[] GetFifthTable() { return fifthTable; }

	public void SetFifthTable(int[] value) { fifthTable = value; }

	public int[] GetSixthTable() { return sixthTable; }

	public void SetSixthTable(int[] value) { sixthTable = value; }

	public double GetRatio() { return ratio; }

	public void SetRatio(double value) { ratio = value; }

	public int GetDepth() { return depth; }

	public void SetDepth(int value) { depth = value; }

	public int GetMinDepth() { return minDepth; }

	public void SetMinDepth(int value) { minDepth = value; }

	public int GetMaxDepth() { return maxDepth; }

	public void SetMaxDepth(int value) { maxDepth = value; }

	public int GetLimit() { return limit; }

	public void SetLimit(int value) { limit = value; }

	public bool GetEnabled() { return enabled; }

	public void SetEnabled(bool value) { enabled = value; }

	public int GetCount() { return count; }

	public void SetCount(int value) { count = value; }

	public double GetTolerance() { return tolerance; }

	public void SetTolerance(double value) { tolerance = value; }

	public int GetIndex() { return index; }

	public void SetIndex(int value) { index = value; }

	public long GetTicks() { return ticks; }

	public void SetTicks(long value) { ticks = value; }

	public int GetWidth() { return width; }

	public void SetWidth(int value) { width = value; }

	public int GetHeight() { return height; }

	public void SetHeight(int value) { height = value; }

	internal void SetOwner(ContextBase3 value) { owner = value; }
} // class CodecSettings

/// <summary>
/// Configuration container node whose display name and two child node names come from decoded
/// strings. ParentNode returns a fresh DefaultHandler2 on each call.
/// </summary>
internal sealed class DefaultHandler2 : ContainerNode2
{
	internal override ConfigNode ParentNode()
	{
		return new DefaultHandler2();
	}

	internal static string GetDisplayName()
	{
		return StringDecoder2.GetString(1580917760);
	}

	internal override string __nb54bbfe4de0a2a37b40b0702()
	{
		return GetDisplayName();
	}

	internal override string[] GetChildNames()
	{
		return new string[] { DefaultNode2.GetNodeName(), XmlElementHandler.GetElementName() };
	}
} // class DefaultHandler2

internal sealed class TaggedValue2 : IndexedBase
{
	private object tag;

	public TaggedValue2(int id, IRowCounter rowCounter, object tag) : base(id, rowCounter)
	{
		this.tag = tag;
	}

	internal int GetIndexValue()
	{
		var result = this.djvx();
		return result;
	}

	internal object GetTag() { return tag; }

	internal void SetTag(object value) { tag = value; }

	/// <summary>
	/// Picks one of three forms: tag plus the ftry text when both are present, only the ftry text
	/// when tag is null, and a fixed string whenever ftry is null.
	/// </summary>
	public override string ToString()
	{
		if (tag != null && this.ftry != null)
		{
			return StringDecoder2.GetString(1580708238) +
				tag +
				StringDecoder2.GetString(1580706712) +
				this.ftry.__n3bc44d7e6121b3bcfd020a9e() +
				StringDecoder2.GetString(1580704161);
		}

		if (this.ftry != null)
		{
			return StringDecoder2.GetString(1580708260) +
				this.ftry.__n3bc44d7e6121b3bcfd020a9e() +
				StringDecoder2.GetString(1580704161);
		}

		return StringDecoder2.GetString(1580707908);
	}
} // class TaggedValue2

/// <summary>
/// Stream that encrypts each byte with a running key register before passing it to the base stream.
/// On the first write, the output is prefixed with leadingCount encrypted zero bytes.
/// </summary>
internal sealed class EncryptingStream2 : StreamBase, IEncryptor
{
	private int leadingCount;

	private int multiplier = 52845;

	private int increment = 22719;

	private int register;

	private bool isFirstWrite = true;

	public EncryptingStream2(System.IO.Stream baseStream, int r, int numberOfPrivateCharacters) : base(baseStream)
	{
		register = r;
		leadingCount = numberOfPrivateCharacters;
	}

	/// <summary>
	/// Each cipher byte mixes in the register's high byte, and the register then advances using
	/// that cipher byte, so every output depends on all earlier bytes. With register 0 and plain
	/// 65, the cipher is 65 and the register becomes (65 × 52845 + 22719) mod 65536 = 49772.
	/// </summary>
	private int Encrypt(int plain)
	{
		var cipher = (plain ^ (register >>> 8)) % 256;

		register = ((cipher + register) * multiplier + increment) % 65536;

		return cipher;
	}

	public override void WriteByte(int value)
	{
		if (isFirstWrite)
		{
			// The leading zeros also go through Encrypt, so they advance the register before the
			// first real byte. None are emitted if WriteByte is never called.
			for (var i = 0; i < leadingCount; i++)
			{
				base.WriteByte(this.Encrypt(0));
			}

			isFirstWrite = false;
		}

		base.WriteByte(this.Encrypt(value));
	}

	public override void Close()
	{
		this.Flush();
		base.Close();
	}

	/// <summary>
	/// Sizes the buffer for all input bytes plus the leading count, treating negative counts as
	/// zero. With empty input nothing is written, so the leading bytes never appear and the
	/// returned array holds only zeros.
	/// </summary>
	public static int[] EncryptArray(int[] plainBytes, int key, int numberOfPrivateCharacters)
	{
		// The buffer holds the input length plus the leading count, and ToArray returns the whole buffer.
		var helper = new BufferStream(plainBytes.Length + System.Math.Max(numberOfPrivateCharacters, 0));

		var encryption = new EncryptingStream2(helper, key, numberOfPrivateCharacters);

		for (var index = 0; index < plainBytes.Length; index++)
		{
			encryption.WriteByte(plainBytes[index]);
		}

		var encryptedBytes = helper.ToArray();
		return encryptedBytes;
	}

	/// <summary>
	/// Fixed-size in-memory sink with no base stream. Writing past its capacity throws
	/// IndexOutOfRangeException.
	/// </summary>
	private sealed class BufferStream : StreamBase
	{
		internal int[] buffer;

		internal int position;

		public BufferStream(int numBytes) : base(null)
		{
			buffer = new int[numBytes];
			position = 0;
		}

		public override void WriteByte(int value)
		{
			this.buffer[this.position++] = value;
		}

		/// <summary>
		/// Returns the internal array itself, including any slots not yet written.
		/// </summary>
		public int[] ToArray()
		{
			return this.buffer;
		}
	} // class BufferStream
} // class EncryptingStream2
