/*
 * Gathers unrelated internal types: string-table text providers, an element type for a 193-bit
 * binary field, an ordinal case-insensitive comparer, two drawable shapes, a writer of bounds
 * entries, an ASN.1 algorithm identifier, a name-to-OID registry, and small holders and a record
 * parser. The field element's arithmetic methods mostly allocate a fresh output word array, pass
 * it to `exm` together with the operands' words, and wrap it in a new element. `NameLookup` is
 * filled by its static constructor before any lookup runs. Only `FramedRectangleShape` keeps state
 * between calls: its adjust values persist from one `Draw` to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ResourceStrings
	: isa
{
	public ResourceStrings() { }

	internal override string NameText() { return StringTable.xjd(-301082439); }

	internal override string TitleText() { return StringTable.xjd(-301082391); }

	internal override string HeaderText() { return StringTable.xjd(-301082586); }

	internal override string ActiveIcon() { return ConstantsHolder.bmjt; }

	/// <summary>
	/// Picks one of two icon constants depending on the static `EnumStringConverter.aday` flag at
	/// the moment of the call.
	/// </summary>
	internal override string StatusIcon()
	{
		if (EnumStringConverter.aday)
			return ConstantsHolder.bmju;

		return ConstantsHolder.bmjv;
	}

	internal override string FooterText() { return StringTable.xjd(-301087184); }

	internal override string TooltipText() { return StringTable.xjd(-301082544); }

	internal override string LabelText() { return StringTable.xjd(-301082226); }

	internal override string HintText() { return StringTable.xjd(-301082167); }

	internal override string ErrorText() { return StringTable.xjd(-301082365); }
}

internal sealed class BinaryFieldElement193
	: ElementValue
{
	protected internal readonly ulong[] words;

	public BinaryFieldElement193(Org.BouncyCastle.Math.BigInteger c)
	{
		// Rejects null, a value whose `cjlm()` is negative, or one whose `cjlc()` exceeds 193. On
		// failure the exception's message and parameter name come from the string table.
		if (c == null || c.cjlm() < 0 || c.cjlc() > 193)
			throw new ArgumentException(StringTable.xjd(-301853081), StringTable.xjd(-301852749));

		words = exm.autd(c);
	}

	public BinaryFieldElement193() { words = ArrayUtil2.bakb(); }

	/// <summary>
	/// Wraps the given array as it is, so the element shares it with the caller.
	/// </summary>
	protected internal BinaryFieldElement193(ulong[] c) { words = c; }

	public override bool IsZero() { return ArrayUtil2.bajz(words); }

	public override bool IsOne() { return ArrayUtil2.baka(words); }

	/// <summary>
	/// Tests only bit 0 of the first word.
	/// </summary>
	public override bool IsOdd() { return (words[0] & 1ul) != 0ul; }

	public override Org.BouncyCastle.Math.BigInteger ToBigInteger() { return ArrayUtil2.bakb(words); }

	public override string TypeName() { return StringTable.xjd(-301852760); }

	public override int BitLength() { return 193; }

	public override FieldElement2 Add(FieldElement2 c)
	{
		ulong[] e = ArrayUtil2.bakb();
		exm.autd(words, ((BinaryFieldElement193)c).words, e);
		return new BinaryFieldElement193(e);
	}

	public override FieldElement2 Square()
	{
		ulong[] c = ArrayUtil2.bakb();
		exm.autd(words, c);
		return new BinaryFieldElement193(c);
	}

	/// <summary>
	/// In a binary field each element is its own additive inverse, so subtraction is the same
	/// operation as addition.
	/// </summary>
	public override FieldElement2 Subtract(FieldElement2 c) { return Add(c); }

	public override FieldElement2 Multiply(FieldElement2 c)
	{
		ulong[] e = ArrayUtil2.bakb();
		exm.autg(words, ((BinaryFieldElement193)c).words, e);
		return new BinaryFieldElement193(e);
	}

	public override FieldElement2 MultiplyAdd(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		return MultiplyAddPair(b, x, y);
	}

	/// <summary>
	/// Both products are accumulated into one separate `bakc` array by two `exm.auth` calls. A
	/// single further `exm.auth` call then writes the combined value into a fresh `bakb` array, so
	/// only one final step runs for the pair.
	/// </summary>
	public override FieldElement2 MultiplyAddPair(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		ulong[] c = this.words, b6 = ((BinaryFieldElement193)b).words;
		ulong[] x4 = ((BinaryFieldElement193)x).words, y6 = ((BinaryFieldElement193)y).words;

		ulong[] c7 = ArrayUtil2.bakc();
		exm.auth(c, b6, c7);
		exm.auth(x4, y6, c7);

		ulong[] z = ArrayUtil2.bakb();
		exm.auth(c7, z);
		return new BinaryFieldElement193(z);
	}

	/// <summary>
	/// Division is multiplication by the divisor's inverse, so a zero divisor behaves as `Invert`
	/// does on zero.
	/// </summary>
	public override FieldElement2 Divide(FieldElement2 c) { return Multiply(c.Invert()); }

	public override FieldElement2 AsSelf() { return this; }

	public override FieldElement2 SquareAlt()
	{
		ulong[] c = ArrayUtil2.bakb();
		exm.autj(words, c);
		return new BinaryFieldElement193(c);
	}

	public override FieldElement2 SquareProduct(FieldElement2 x, FieldElement2 y) { return SquareProductPair(x, y); }

	/// <summary>
	/// Follows the same pattern as `MultiplyAddPair`. The first term comes from `exm.autl` on this
	/// element's words alone, and `x` times `y` is then accumulated into the same buffer.
	/// </summary>
	public override FieldElement2 SquareProductPair(FieldElement2 x, FieldElement2 y)
	{
		ulong[] c = this.words;
		ulong[] x4 = ((BinaryFieldElement193)x).words, y6 = ((BinaryFieldElement193)y).words;

		ulong[] c7 = ArrayUtil2.bakc();
		exm.autl(c, c7);
		exm.auth(x4, y6, c7);

		ulong[] z = ArrayUtil2.bakb();
		exm.auth(c7, z);
		return new BinaryFieldElement193(z);
	}

	public override FieldElement2 SquareRepeated(int pow)
	{
		// Any count below 1, including zero and negatives, returns this element unchanged without
		// allocating.
		if (pow < 1)
			return this;

		ulong[] c = ArrayUtil2.bakb();
		exm.autd(words, pow, c);
		return new BinaryFieldElement193(c);
	}

	public override FieldElement2 SquareRoot()
	{
		ulong[] c = ArrayUtil2.bakb();
		exm.autf(words, c);
		return new BinaryFieldElement193(c);
	}

	public override bool IsBinary() { return true; }

	public override int Trace() { return (int)exm.autd(words); }

	public override FieldElement2 Invert()
	{
		ulong[] c = ArrayUtil2.bakb();
		exm.autg(words, c);
		return new BinaryFieldElement193(c);
	}

	public override FieldElement2 Halve()
	{
		ulong[] c = ArrayUtil2.bakb();
		exm.auti(words, c);
		return new BinaryFieldElement193(c);
	}

	public int Dimension() { return 2; }

	public int FieldDegree() { return 193; }

	public int ReductionTerm() { return 15; }

	public int CoefficientA() { return 0; }

	public int CoefficientB() { return 0; }

	public override bool Equals(object c) { return IsEqual(c as BinaryFieldElement193); }

	public override bool IsEqualTo(FieldElement2 c) { return IsEqual(c as BinaryFieldElement193); }

	/// <summary>
	/// Checks reference identity first and then null. After that, equality depends only on the word
	/// arrays as compared by `ArrayUtil2.bakc`.
	/// </summary>
	public bool IsEqual(BinaryFieldElement193 c)
	{
		if ((object)this == (object)c)
		{
			return true;
		}
		if (c == null)
		{
			return false;
		}
		return ArrayUtil2.bakc(words, c.words);
	}

	/// <summary>
	/// Combines a fixed constant with `ArrayCopier.acro` over the word array, so the hash depends
	/// only on the words, just as `IsEqual` does.
	/// </summary>
	public override int GetHashCode() { return 1930015 ^ ArrayCopier.acro(words, 0, 4); }
}

internal sealed class CaseInsensitiveStringComparer : IComparer
{
	private CaseInsensitiveStringComparer() { }

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public static readonly IComparer Instance = new CaseInsensitiveStringComparer();

	/// <summary>
	/// The same reference, or two nulls, compare equal. A null sorts before any non-null value.
	/// Non-string arguments make the casts below throw `InvalidCastException`.
	/// </summary>
	public int Compare(object c, object e)
	{
		if (c == e)
			return 0;

		if (c == null)
			return -1;

		if (e == null)
			return 1;

		String x = (String)c;
		String y = (String)e;
		int j;
		int n1 = x.Length;
		int n2 = y.Length;
		int min = System.Math.Min(n1, n2);

		int i1, i2;
		// All three indices advance together, so only the common prefix of length `min` is
		// compared character by character.
		for (j = 0, i1 = 0, i2 = 0; j < min; j++, i1++, i2++)
		{
			int c1 = x[i1];
			int c2 = y[i2];
			if (c1 != c2)
			{
				// If both characters are ASCII, lowercase letters are folded to uppercase by
				// clearing bit 0x20. For example, 'p' (112) becomes 'P' (80) and 'r' (114) becomes
				// 'R' (82), so "ap" against "AR" returns 80 - 82 = -2.
				if (c1 <= '\u007f' && c2 <= '\u007f')
				{
					if (c1 >= 'a' && c1 <= 'z')
						c1 ^= (char)0x20;
					if (c2 >= 'a' && c2 <= 'z')
						c2 ^= (char)0x20;
					if (c1 != c2)
						return c1 - c2;
					continue;
				}
				// When either character is outside ASCII, both pass through `jsf.buse`. Only if
				// they still differ do both pass through `jsf.busf`, and the comparison returns
				// their difference only if they differ after that as well.
				if (c1 != c2)
				{
					c1 = jsf.buse((char)c1);
					c2 = jsf.buse((char)c2);
					if (c1 != c2)
					{
						c1 = jsf.busf((char)c1);
						c2 = jsf.busf((char)c2);
						if (c1 != c2)
							return c1 - c2;
					}
				}
			}
		}

		// If the common prefix matches, the shorter string sorts first: "ab" against "abc" gives 2
		// - 3 = -1.
		return n1 - n2;
	}
}

internal sealed class FramedRectangleShape
	: ShapeBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[]{ -1800, 24300, -1800, 4050 };

	internal FramedRectangleShape(RenderContext c, float e, float g, ShapeRenderer2 i)
		: base(c, e, g, i) { }

	/// <summary>
	/// Outline points in the 21600 by 21600 shape coordinate space that `Draw` passes to
	/// `ShapeGeometry2`.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[]{
		new Point(0, 0), 
		new Point(21600, 0), 
		new Point(21600, 21600), 
		new Point(0, 21600), 
		new Point(0, 0), 
		new Point(-2147483648, -2147483647), 
		new Point(-2147483646, -2147483645)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[]{
		4, 24576, 32768, 1, 43520, 32768
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionSites = new Point[]{ 
		new Point(10800, 0), 
		new Point(0, 10800), 
		new Point(10800, 21600), 
		new Point(21600, 10800),
		new Point(-2147483648, -2147483647) 
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[]{ 
		new PathCommand3(8192, 327, 0, 0), 
		new PathCommand3(8192, 328, 0, 0), 
		new PathCommand3(8192, 329, 0, 0), 
		new PathCommand3(8192, 330, 0, 0), 
		new PathCommand3(8192, 331, 0, 0), 
		new PathCommand3(8192, 332, 0, 0), 
		new PathCommand3(8192, 333, 0, 0), 
		new PathCommand3(8192, 334, 0, 0)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textBoxRects = new PointPair[]{ 
		new PointPair(0, 0, 21600, 21600) 
	};

	internal override void Draw()
	{
		// The float bounds are truncated toward zero to integers before building both the clip
		// rectangle and the renderer.
		int x = (int)RenderContext2.GetLeft();
		int y = (int)RenderContext2.GetTop();
		int width = (int)RenderContext2.GetWidth();
		int height = (int)RenderContext2.GetHeight();
		RectangleF ckx = new RectangleF(x, y, width, height);

		// Saves the canvas state so that the anti-alias setting applied here is undone by
		// `RestoreState` at the end.
		GraphicsState state = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

		ArrayList v = RenderContext2.GetFrame().buyr;
		int adj1 = -1800, adj2 = 24300, adj3 = -1800, adj4 = 4050;
		// Each draw restarts from the default values. Any entry whose column is 327 to 330
		// overrides the matching value, and a later entry with the same column wins. A column that
		// is absent keeps its default even when other columns are present.
		if (RenderContext2.GetFrame().buyr.Count > 0)
		{
			foreach (IndexPair2 i in v)
			{
				if (i.GetColumn() == 327)
					adj1 = System.Convert.ToInt32(i.GetRow());
				if (i.GetColumn() == 328)
					adj2 = System.Convert.ToInt32(i.GetRow());
				if (i.GetColumn() == 329)
					adj3 = System.Convert.ToInt32(i.GetRow());
				if (i.GetColumn() == 330)
					adj4 = System.Convert.ToInt32(i.GetRow());
			}
			adjustValues = new int[] { adj1, adj2, adj3, adj4 };
		}

		ShapeGeometry2 g = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textBoxRects, 21600, 21600, int.MinValue, int.MinValue, connectionSites);
		if (RenderContext2.GetLeftHandle().aqme())
		{
			RenderContext2.GetLeftHandle().aqma(System.Drawing.Color.White);
		}
		// The renderer receives the integer bounds, two values from the right handle, one from the
		// left handle, and the geometry built above.
		ShapeRenderer3 h = new ShapeRenderer3(ShapeKind4.BorderCallout90, x, y, width, height, RenderContext2.GetRightHandle().berc(), RenderContext2.GetRightHandle().berj(), RenderContext2.GetLeftHandle().aqmc(), g);
		h.kzo((float)RenderContext2.GetRotation());
		h.kzo(GraphicsCanvas, RenderContext2, ckx);
		// Runs before the saved state is restored, so layout happens while the anti-alias setting
		// still applies.
		ApplyLayout();
		GraphicsCanvas.RestoreState(state);
	}
}

internal sealed partial class IdentifierPair
	: WritableContent
{
	private readonly AttributeWrapper algorithm;
	private readonly SequenceWrapper3 parameters;

	public IdentifierPair(AttributeWrapper c, SequenceWrapper3 e)
	{
		// The algorithm is required and null throws, while the parameters may be null.
		algorithm = c ?? throw new ArgumentNullException(StringTable.xjd(-301732910));
		parameters = e;
	}

	/// <summary>
	/// Null yields null, and an existing instance is returned as it is. Any other object is
	/// converted through `Asn1Collection.FromObject` and the constructor that takes that
	/// collection.
	/// </summary>
	public static IdentifierPair FromObject(object c)
	{
		if (c == null)
			return null;

		IdentifierPair e = c as IdentifierPair;
		if (e != null)
			return e;

		return new IdentifierPair(Asn1Collection.FromObject(c));
	}

	public static IdentifierPair FromEncoding(CellRangeExpression c, bool e) { return new IdentifierPair(Asn1Collection.FromStream(c, e)); }

	public static IdentifierPair FromEncodingLenient(CellRangeExpression c, bool e) { return new IdentifierPair(Asn1Collection.FromStreamOptional(c, e)); }

	public AttributeWrapper GetAlgorithm() { return algorithm; }

	public SequenceWrapper3 GetParameters() { return parameters; }

	/// <summary>
	/// The parameters element is left out of the sequence entirely when it is null, rather than
	/// being encoded as an empty element.
	/// </summary>
	public override BinaryObject Open()
	{
		if (parameters != null)
		{
			return new DerSequence(algorithm, parameters);
		}
		return new DerSequence(algorithm);
	}
}

internal sealed class SignaturePair
{
	public readonly Org.BouncyCastle.Math.BigInteger SignatureR;
	public readonly Org.BouncyCastle.Math.BigInteger SignatureS;

	public SignaturePair(Org.BouncyCastle.Math.BigInteger c, Org.BouncyCastle.Math.BigInteger e)
	{
		this.SignatureR = c;
		this.SignatureS = e;
	}
}

internal sealed class ShapeBoundsWriter
	: XObjectNode
{
	private RectangleF bounds;

	public ShapeBoundsWriter(BlockStore c, RectangleF e)
		: base(c) { bounds = e; }

	/// <summary>
	/// Writes three entries through `tgi`: two fixed string pairs from the table, then the stored
	/// bounds rectangle.
	/// </summary>
	internal override void WriteLayout(PdfWriter2 c)
	{
		c.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301247858));
		c.tgi(StringTable.xjd(-301245176), StringTable.xjd(-301247745));
		c.tgi(StringTable.xjd(-301247765), bounds);
	}
}

internal sealed class DiamondShape
	: ShapeBase
{
	internal DiamondShape(RenderContext c, float e, float g, ShapeRenderer2 i)
		: base(c, e, g, i) { }

	/// <summary>
	/// Only the rectangle's size is used; its position comes from `bucl` and `bucm`. For a 100 by
	/// 60 rectangle with zero offsets, the vertices are (50,0), (100,30), (50,60) and (0,30), which
	/// are the midpoints of the edges.
	/// </summary>
	internal override GraphicsPath GetOutline(RectangleF c)
	{
		GraphicsPath g = new GraphicsPath();
		PointF[] e = new PointF[4];
		e[0] = new PointF(c.Width / 2 + bucl, bucm);
		e[1] = new PointF(c.Width + bucl, c.Height / 2 + bucm);
		e[2] = new PointF(c.Width / 2 + bucl, c.Height + bucm);
		e[3] = new PointF(bucl, c.Height / 2 + bucm);
		g.AddLine(e[0], e[1]);
		g.AddLine(e[1], e[2]);
		g.AddLine(e[2], e[3]);
		g.AddLine(e[3], e[0]);
		g.CloseFigure();
		return g;
	}

	/// <summary>
	/// Passes `lyf` the central rectangle at half width and half height. For bounds (0,0,200,100)
	/// that is (50,25,100,50).
	/// </summary>
	internal override void ApplyLayout()
	{
		RectangleF c = new RectangleF(RenderContext2.GetBounds().X + RenderContext2.GetBounds().Width * 0.25f, RenderContext2.GetBounds().Y + RenderContext2.GetBounds().Height * 0.25f, RenderContext2.GetBounds().Width * 0.5f, RenderContext2.GetBounds().Height * 0.5f);
		lyf(c);
	}
}

internal static partial class NameLookup
{
	/// <summary>
	/// Name keys ignore case, while OID keys use the default equality of `ObjectIdentifier`.
	/// </summary>
	private static readonly IDictionary<string, ObjectIdentifier> namesToOids
		= new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
	private static readonly IDictionary<ObjectIdentifier, string> oidsToNames
		= new Dictionary<ObjectIdentifier, string>();
	static NameLookup()
	{
		Register(StringTable.xjd(-301973200), OidRegistry.RegistryOid11);
		Register(StringTable.xjd(-301973204), OidRegistry.RegistryOid19);
		Register(StringTable.xjd(-301973224), OidRegistry.RegistryOid13);
		Register(StringTable.xjd(-301973228), OidRegistry.RegistryOid29);
		Register(StringTable.xjd(-301973248), OidRegistry.RegistryOid31);
		Register(StringTable.xjd(-301973124), OidRegistry.ajex);
		Register(StringTable.xjd(-301973144), OidRegistry.RegistryOid18);
		Register(StringTable.xjd(-301973148), OidRegistry.RegistryOid12);
		Register(StringTable.xjd(-301973168), OidRegistry.RegistryOid28);
		Register(StringTable.xjd(-301973172), OidRegistry.RegistryOid30);
		Register(StringTable.xjd(-301971784), OidRegistry.RegistryOid32);
		Register(StringTable.xjd(-301971788), OidRegistry.RegistryOid25);
		Register(StringTable.xjd(-301971808), OidRegistry.RegistryOid33);
		Register(StringTable.xjd(-301971812), OidRegistry.RegistryOid26);
		Register(StringTable.xjd(-301971832), OidRegistry.RegistryOid27);
	}

	/// <summary>
	/// Throws if `gjk.bckr` cannot resolve the OID, and this check happens before either map is
	/// changed. A repeated name or OID makes `Add` throw. Either failure aborts the static
	/// constructor, so later uses of the class fail.
	/// </summary>
	private static void Register(string c, ObjectIdentifier e)
	{
		if (gjk.bckr(e) == null)
			throw new InvalidOperationException();
		namesToOids.Add(c, e);
		oidsToNames.Add(e, c);
	}

	/// <summary>
	/// Resolves the name through `abkz`, and a null OID yields null.
	/// </summary>
	public static DomainParameters6 ConverterByName(string c)
	{
		ObjectIdentifier e = abkz(c);
		return e == null ? null : ConverterByValue(e);
	}

	public static LazyFactoryBase ItemByName(string c)
	{
		ObjectIdentifier e = abkz(c);
		return e == null ? null : ItemByValue(e);
	}

	public static DomainParameters6 ConverterByValue(ObjectIdentifier c)
	{
		LazyFactoryBase e = ItemByValue(c);
		return e == null ? null : e.cagh();
	}

	/// <summary>
	/// Only OIDs registered in the static constructor resolve. Any other OID returns null even if
	/// `gjk.bckr` could resolve it.
	/// </summary>
	public static LazyFactoryBase ItemByValue(ObjectIdentifier c)
	{
		return oidsToNames.ContainsKey(c) ? gjk.bckr(c) : null;
	}
}

internal sealed class LayerSelector
	: IIndexAccess
{
	private readonly ValueKind6 current;
	private readonly ValueKind6[] items, peeks;

	public LayerSelector(ValueKind6 c, ValueKind6[] e, ValueKind6[] g)
	{
		this.current = c;
		this.items = e;
		this.peeks = g;
	}

	public ValueKind6 Get() { return current; }

	/// <summary>
	/// An index past the end clamps to the last item: with three items, `GetAt(5)` returns
	/// `items[2]`. A negative index or an empty array still throws.
	/// </summary>
	public ValueKind6 GetAt(int c)
	{
		return c < items.Length ? items[c] : items[items.Length - 1];
	}

	/// <summary>
	/// Clamps in the same way as `GetAt`, but over the `peeks` array.
	/// </summary>
	public ValueKind6 Peek(int c)
	{
		return c < peeks.Length ? peeks[c] : peeks[peeks.Length - 1];
	}
}

internal sealed class ChunkBatch
{
	internal Operand2[] operands;
	internal bool isDone;

	internal ChunkBatch(Operand2[] c) { operands = c; }
}

internal class DoubledSizeBase
	: BitPackerContext
{
	private protected DoubledSizeBase(int c, int e, int g, int i, int o)
		: base(c, e, g, i, o) { }

	internal override BitPackerBase CreateReader() { return new buu(this); }

	/// <summary>
	/// Both the encoded length and the maximum encoded length are twice `bprg()`.
	/// </summary>
	internal override int EncodedLength() { return 2 * bprg(); }

	internal override int MaxEncodedLength() { return 2 * bprg(); }
}

internal sealed class RecordMessage2
{
	internal uint firstValue;
	internal uint secondValue;
	internal PivotFieldData pivotData;

	public RecordMessage2()
	{
	}

	/// <summary>
	/// Builds and returns a new message and leaves the receiver untouched. `bqzm` runs once before
	/// the loop begins to read tokens.
	/// </summary>
	internal RecordMessage2 MergeFrom(RecordReader4 c)
	{
		RecordMessage2 e = new RecordMessage2();

		c.bqzm();

		// The loop ends only when a token of kind 0 arrives. If a field kind repeats, its later
		// value overwrites the earlier one.
		while (true)
		{
			ParseToken g = c.bqyr();
			switch (g.Kind)
			{
				case 0: return e;
				case 1: e.firstValue = c.bqzd(); break;
				case 2: e.secondValue = c.bqzd(); break;
				// Kind 3 and all unknown kinds are skipped using the token's payload, so
				// unexpected fields do not stop the parse.
				case 3: c.bqyq(g.Payload); break;
				case 4: e.pivotData = PivotFieldData.Read(c); break;
				default: c.bqyq(g.Payload); break;
			}
		}
	}
}
