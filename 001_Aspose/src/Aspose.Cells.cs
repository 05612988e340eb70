using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Cells;
using Org.BouncyCastle.Math;

internal sealed class ResourceRegistry
{
	/// <summary>
	/// Each list maps a resource key from byzy() to the resource itself. SortedList orders entries
	/// by key, so WriteList emits a kind's resources in key order rather than in the order they
	/// were added.
	/// </summary>
	private SortedList fonts = new SortedList();

	private SortedList patterns = new SortedList();

	private SortedList extGStates = new SortedList();

	private SortedList xObjects = new SortedList();

	private SortedList shadings = new SortedList();

	internal ResourceRegistry()
	{
	}

	[BoolFlag(true)]
	private SortedList GetList(GraphicsUnitKind kind)
	{
		switch (kind)
		{
		case GraphicsUnitKind.Font:
			return fonts;
		case GraphicsUnitKind.Pattern:
			return patterns;
		case GraphicsUnitKind.ExtGState:
			return extGStates;
		case GraphicsUnitKind.XObject:
			return xObjects;
		case GraphicsUnitKind.Shading:
			return shadings;
		default:
			throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301292916));
		}
	}

	internal void AddFont(ScaledFontBase font)
	{
		Add(font, GraphicsUnitKind.Font);
	}

	internal void AddPattern(PatternPaintBase pattern)
	{
		Add(pattern, GraphicsUnitKind.Pattern);
	}

	internal void AddExtGState(ExtGStateResource state)
	{
		Add(state, GraphicsUnitKind.ExtGState);
	}

	internal void AddXObject(XObjectNode xObject)
	{
		Add(xObject, GraphicsUnitKind.XObject);
	}

	internal void AddShading(ShadingShape shading)
	{
		Add(shading, GraphicsUnitKind.Shading);
	}

	/// <summary>
	/// Registration is first-wins: when a resource with the same key is already present, the new
	/// one is silently ignored, not swapped in. byzy() is called once for the check and again for
	/// the insert.
	/// </summary>
	private void Add(FontMetricsBase resource, GraphicsUnitKind kind)
	{
		SortedList sortedList = GetList(kind);
		// The Contains check keeps SortedList.Add from throwing ArgumentException on a key that is
		// already present.
		if (!sortedList.Contains(resource.byzy()))
		{
			sortedList.Add(resource.byzy(), resource);
		}
	}

	internal void WriteAll(PdfWriter2 writer)
	{
		// Kinds are written in a fixed order: fonts, shadings, patterns, ExtGStates, then
		// XObjects. Within each kind, entries follow key order.
		WriteList(GraphicsUnitKind.Font, writer);
		WriteList(GraphicsUnitKind.Shading, writer);
		WriteList(GraphicsUnitKind.Pattern, writer);
		WriteList(GraphicsUnitKind.ExtGState, writer);
		WriteList(GraphicsUnitKind.XObject, writer);
	}

	private void WriteList(GraphicsUnitKind kind, PdfWriter2 writer)
	{
		SortedList sortedList = GetList(kind);
		// A kind with no resources writes nothing at all, not even an empty group.
		if (sortedList.Count == 0)
		{
			return;
		}
		// The group is named by a fixed prefix string joined to the registry key for this kind.
		// Its entries are written between the tgl and tgm calls.
		writer.tgi(StringTable.xjd(-301357307) + PdfResourceRegistry.GetResourceKey(kind));
		writer.tgl();
		foreach (DictionaryEntry item in sortedList)
		{
			FontMetricsBase resource = (FontMetricsBase)item.Value;
			// Each entry pairs the same prefix plus the resource key with the value that byzw()
			// returns for that resource.
			writer.tgi(StringTable.xjd(-301357307) + resource.byzy(), resource.byzw());
		}
		writer.tgm();
	}
}
internal sealed class GeometryShape2 : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustments = new int[1] { 1800 };

	internal GeometryShape2(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[17]
	{
		new Point(21600, 0),
		new Point(10800, 0),
		new Point(0, -2147483645),
		new Point(0, -2147483647),
		new Point(0, -2147483646),
		new Point(0, -2147483644),
		new Point(10800, 21600),
		new Point(21600, 21600),
		new Point(21600, 0),
		new Point(21600, 0),
		new Point(10800, 0),
		new Point(0, -2147483645),
		new Point(0, -2147483647),
		new Point(0, -2147483646),
		new Point(0, -2147483644),
		new Point(10800, 21600),
		new Point(21600, 21600)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segments = new ushort[10] { 8193, 1, 8193, 1, 24576, 32788, 8193, 1, 8193, 32768 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionPoints = new Point[3]
	{
		new Point(21600, 0),
		new Point(0, 10800),
		new Point(21600, 21600)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[5]
	{
		new PathCommand3(8193, 327, 1, 2),
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(32768, 21600, 0, 327),
		new PathCommand3(8192, 1024, 0, 0),
		new PathCommand3(32768, 21600, 0, 1024)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textRectangles = new PointPair[1]
	{
		new PointPair(new Point(6350, -2147483645), new Point(21600, -2147483644))
	};

	internal override void Draw()
	{
		// The float bounds are truncated toward zero. For example, a left of 10.7 becomes 10 and a
		// width of 99.9 becomes 99, so the drawn box can be up to a unit smaller than the frame.
		int left = (int)buci.GetLeft();
		int top = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		RectangleF rect = new RectangleF(left, top, width, height);
		// The graphics state is saved here and restored at the end of Draw. This keeps the
		// anti-aliasing turned on below from affecting whatever is drawn afterwards.
		GraphicsState state = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int adjustment = 0;
		// Only the first entry of the frame's list is read, and its GetRow value becomes the
		// adjustment. The cast to IndexPair2 throws if that entry is some other type. With an
		// empty list the adjustment resets to the 1800 default.
		if (buci.GetFrame().buyr.Count > 0)
		{
			adjustment = Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
			adjustments = new int[1] { adjustment };
		}
		else
		{
			adjustments = new int[1] { 1800 };
		}
		// The geometry uses a 21600 by 21600 coordinate space, which the renderer maps onto the
		// truncated bounds.
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, formulas, adjustments, textRectangles, 21600, 21600, int.MinValue, int.MinValue, connectionPoints);
		// The left handle's color is set to white before the renderer is built. The renderer reads
		// aqmc() during construction, so it picks up the changed color.
		if (buci.GetLeftHandle().aqme())
		{
			buci.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.acdg, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
		// Rotation is set on the renderer before it draws into the saved graphics state.
		renderer.kzo((float)buci.GetRotation());
		renderer.kzo(buce, buci, rect);
		buce.RestoreState(state);
	}
}
internal sealed partial class PublicKeyInfo : WritableContent
{
	/// <summary>
	/// Both constructors shown here set this to Asn1Integer.axfm.
	/// </summary>
	private readonly Asn1Integer algorithm;

	private readonly BodyBlock keyData;

	private readonly WritableContent parameters;

	private readonly ByteBuffer4 extraData;

	/// <summary>
	/// Both short overloads chain to the full constructor, passing null for the parameters and for
	/// the extra data.
	/// </summary>
	public PublicKeyInfo(int bitLength, BigInteger key)
		: this(bitLength, key, (WritableContent)null)
	{
	}

	public PublicKeyInfo(int bitLength, BigInteger key, WritableContent parameters)
		: this(bitLength, key, (ByteBuffer4)null, parameters)
	{
	}

	/// <summary>
	/// Rejects a null key, and rejects a bitLength smaller than key.cjlc(). The key is then stored
	/// as a fixed-length byte array.
	/// </summary>
	public PublicKeyInfo(int bitLength, BigInteger key, ByteBuffer4 extraData, WritableContent parameters)
	{
		if (key == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301968642));
		}
		if (bitLength < key.cjlc())
		{
			throw new ArgumentException(StringTable.xjd(-301968661), StringTable.xjd(-301968684));
		}
		// The byte length is bitLength / 8 rounded up. For example, 255 and 256 bits both give 32
		// bytes, and 257 bits gives 33.
		byte[] b = BigIntegerGenerator.bnto((bitLength + 7) / 8, key);
		algorithm = Asn1Integer.axfm;
		keyData = new BigIntegerValue(b);
		this.parameters = parameters;
		this.extraData = extraData;
	}

	/// <summary>
	/// Takes key data that is already encoded. Only keyData is required; parameters and extraData
	/// may be null.
	/// </summary>
	public PublicKeyInfo(BodyBlock keyData, WritableContent parameters, ByteBuffer4 extraData)
	{
		algorithm = Asn1Integer.axfm;
		this.keyData = keyData ?? throw new ArgumentNullException(StringTable.xjd(-301968703));
		this.parameters = parameters;
		this.extraData = extraData;
	}

	/// <summary>
	/// A null input gives null, and an existing PublicKeyInfo is returned as the same reference.
	/// Any other object is converted with Asn1Collection.FromObject and passed to the collection
	/// constructor.
	/// </summary>
	public static PublicKeyInfo FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is PublicKeyInfo result)
		{
			return result;
		}
		return new PublicKeyInfo(Asn1Collection.FromObject(obj));
	}

	/// <summary>
	/// FromAsn1 reads through Asn1Collection.FromStream, while FromAsn1Strict reads through
	/// FromStreamOptional. Any difference in behaviour comes from those two helpers.
	/// </summary>
	public static PublicKeyInfo FromAsn1(CellRangeExpression source, bool explicitTag)
	{
		return new PublicKeyInfo(Asn1Collection.FromStream(source, explicitTag));
	}

	public static PublicKeyInfo FromAsn1Strict(CellRangeExpression source, bool explicitTag)
	{
		return new PublicKeyInfo(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public Asn1Integer GetAlgorithm()
	{
		return algorithm;
	}

	public BodyBlock GetKeyData()
	{
		return keyData;
	}

	public WritableContent GetParameters()
	{
		return parameters;
	}

	public ByteBuffer4 GetExtraData()
	{
		return extraData;
	}

	/// <summary>
	/// Builds a BigInteger from the bytes that annh() returns for the stored key data.
	/// </summary>
	public BigInteger GetKeyValue()
	{
		return BigIntegerGenerator.bnto(keyData.annh());
	}

	/// <summary>
	/// Returns the same field as GetExtraData.
	/// </summary>
	public ByteBuffer4 GetSecondaryData()
	{
		return extraData;
	}

	public BinaryObject GetParametersAsn1()
	{
		// When no parameters were given this returns null rather than throwing.
		return parameters?.Open();
	}

	/// <summary>
	/// The encoding holds the algorithm and key data first. Then parameters goes under numbered
	/// field 0 and the extra data under field 1, using the aguv overload that takes a flag and a
	/// number. All of it is wrapped in a DerSequence. The capacity of 4 matches those four
	/// elements.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(4);
		vector.aguv(algorithm, keyData);
		vector.aguv(true, 0, parameters);
		vector.aguv(true, 1, extraData);
		return new DerSequence(vector);
	}
}
internal sealed class NameResolver
{
	public string fallbackName;

	public TableKind mode = TableKind.awwf;

	public TableElements selector = new TableElements();

	public erl entries = new erl();

	public NamedGroup reference = new NamedGroup();

	public gks options = new gks();

	/// <summary>
	/// If selector.blgk() returns detail, the first entry whose Name equals detail.ailf wins.
	/// Otherwise, or when nothing matches, it falls back to the Description of the record from
	/// entries.atnm(). It returns null when that record is null. The == operator here is ordinal
	/// and case-sensitive.
	/// </summary>
	public string ResolveByCurrentId()
	{
		TableDetailInfo detail = selector.blgk();
		if (detail != null)
		{
			foreach (MetadataRecord entry in entries.atnl)
			{
				if (entry.Name == detail.ailf)
				{
					return entry.Description;
				}
			}
		}
		MetadataRecord record = entries.atnm();
		if (record != null)
		{
			return record.Description;
		}
		return null;
	}

	/// <summary>
	/// Makes two passes. The first entry whose Category equals a fixed string wins. Failing that,
	/// if the reference has a non-empty name, the first entry with that Name wins. Otherwise the
	/// result stays null.
	/// </summary>
	public string ResolveDefaultName()
	{
		string result = null;
		foreach (MetadataRecord entry in entries.atnl)
		{
			if (entry.Category == StringTable.xjd(-301424658))
			{
				return entry.Description;
			}
		}
		if (!string.IsNullOrEmpty(reference.GetName()))
		{
			foreach (MetadataRecord entry in entries.atnl)
			{
				if (entry.Name == reference.GetName())
				{
					return entry.Description;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the Description of the first entry whose Tags contains a fixed string, or null when
	/// no entry does.
	/// </summary>
	public string FindNameByFlag()
	{
		foreach (MetadataRecord entry in entries.atnl)
		{
			if (entry.Tags.Contains(StringTable.xjd(-301426273)))
			{
				return entry.Description;
			}
		}
		return null;
	}
}
internal sealed class SpreadsheetWriter : RecordWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;

	internal SpreadsheetWriter(Workbook workbook)
	{
		this.workbook = workbook;
	}

	[SpecialName]
	internal override int FileFormat()
	{
		return 52;
	}

	/// <summary>
	/// Writes a header that carries the item flags and count, then one record per item, and
	/// finishes with a RecordBase built with 160.
	/// </summary>
	internal override void WriteTo(ArchiveEntryStream stream)
	{
		StreamHelper.CreateEntry(tvg, stream);
		IItemCollection items = workbook.Worksheets.cjbz;
		hjo header = new hjo();
		// items.Index() is used both as the count in the header and as the loop bound, so the
		// header's count matches the number of records written.
		header.bihp(items.Flags(), items.Index());
		header.syi(stream);
		// One record object is reused for every item. It is refilled and written on each pass, so
		// each write must happen before the next fill.
		DefinedNameRecord2 record = new DefinedNameRecord2();
		int count = items.Index();
		for (int i = 0; i < count; i++)
		{
			CellText text = items.GetItem(i);
			// Plain items contribute only their text. All other items are cast to CellData2
			// through object, and that cast throws InvalidCastException if the item is not
			// actually a CellData2.
			if (text.IsPlain())
			{
				record.SetName(text.Text);
			}
			else
			{
				record.WriteRecord((CellData2)(object)text, workbook);
			}
			record.syi(stream);
		}
		RecordBase end = new RecordBase(160);
		end.syi(stream);
	}
}
internal static class CipherFactory4
{
	/// <summary>
	/// Checks the identifier against a fixed list in order, and the first match decides the
	/// generator and key size. An unmatched identifier throws InvalidOperationException, with the
	/// identifier appended to the message.
	/// </summary>
	public static KeyGeneratorBase CreateCipher(ObjectIdentifier algorithm, RandomSource3 random)
	{
		if (BinaryKeyProvider.bmnr.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 128);
		}
		if (BinaryKeyProvider.bmoa.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 192);
		}
		if (BinaryKeyProvider.bmoj.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 256);
		}
		if (ChartRecordKeys.ChartKey031.IsSameAs(algorithm))
		{
			// This identifier gets a RecordBaseVariant with a 192-bit size instead of the common
			// KeyGeneratorBase.
			RecordBaseVariant variant = new RecordBaseVariant();
			variant.bvyo(new RecordBase3(random, 192));
			return variant;
		}
		if (ShapeKeyProvider.sjp.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 128);
		}
		if (ShapeKeyProvider.sjq.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 192);
		}
		if (ShapeKeyProvider.sjr.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 256);
		}
		if (NamespaceConstants.FirstNamespace.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 128);
		}
		if (duv.aoqo.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 128);
		}
		if (CoreMembers.bzrt.IsSameAs(algorithm))
		{
			// This identifier gets a KeyGenerator2 with a 64-bit size, the only size of 64 in the
			// table.
			KeyGenerator2 generator = new KeyGenerator2();
			generator.bvyo(new RecordBase3(random, 64));
			return generator;
		}
		if (ChartRecordKeys.ChartKey033.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 128);
		}
		if (ChartRecordKeys.ChartKey032.IsSameAs(algorithm))
		{
			return CreateGenerator(random, 128);
		}
		throw new InvalidOperationException(StringTable.xjd(-301857204) + algorithm);
	}

	/// <summary>
	/// Every shared-path generator is a KeyGeneratorBase, initialized with the random source and
	/// key size wrapped in a RecordBase3.
	/// </summary>
	private static KeyGeneratorBase CreateGenerator(RandomSource3 random, int keySize)
	{
		KeyGeneratorBase generator = new KeyGeneratorBase();
		generator.bvyo(new RecordBase3(random, keySize));
		return generator;
	}
}
internal sealed class DrawingStyle
{
	private int startIndex;

	private int endIndex;

	/// <summary>
	/// By default both axes are scaled by 20 with no offset. For example, the point (1, 2) maps to
	/// (20, 40).
	/// </summary>
	private Matrix transform = new Matrix(20f, 0f, 0f, 20f, 0f, 0f);

	private Color primaryColor = Color.Black;

	private Color secondaryColor = Color.Black;

	private float lineWidth = 1f;

	private float miterLimit = 10f;

	internal Matrix GetTransform()
	{
		return transform;
	}

	/// <summary>
	/// Stores the caller's Matrix reference, so later changes the caller makes to that Matrix show
	/// up here. Clone gives an independent copy.
	/// </summary>
	internal void SetTransform(Matrix value)
	{
		transform = value;
	}

	internal Color GetPrimaryColor()
	{
		return primaryColor;
	}

	internal void SetPrimaryColor(Color value)
	{
		primaryColor = value;
	}

	internal Color GetSecondaryColor()
	{
		return secondaryColor;
	}

	internal void SetSecondaryColor(Color value)
	{
		secondaryColor = value;
	}

	internal float GetLineWidth()
	{
		return lineWidth;
	}

	internal void SetLineWidth(float value)
	{
		lineWidth = value;
	}

	internal int GetStartIndex()
	{
		return startIndex;
	}

	internal void SetStartIndex(int value)
	{
		startIndex = value;
	}

	internal int GetEndIndex()
	{
		return endIndex;
	}

	internal void SetEndIndex(int value)
	{
		endIndex = value;
	}

	internal float GetMiterLimit()
	{
		return miterLimit;
	}

	internal void SetMiterLimit(float value)
	{
		miterLimit = value;
	}

	internal DrawingStyle Clone()
	{
		// The colors are copied as they are; the matrix is
		// cloned so changes to it do not reach the source.
		return new DrawingStyle
		{
			primaryColor = primaryColor,
			secondaryColor = secondaryColor,
			lineWidth = lineWidth,
			startIndex = startIndex,
			endIndex = endIndex,
			miterLimit = miterLimit,
			transform = transform.Clone()
		};
	}
}
internal sealed class CloudShape : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool flipped;

	internal CloudShape(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	/// <summary>
	/// The cloud is built from eleven elliptical arcs, each placed and sized as fractions of the
	/// bounds, so the shape scales with them. For example, with bounds (0, 0, 200, 100) the first
	/// wide, unflipped arc sits in the box (17.6, 9.7, 63.6, 44.5), starting at 170 degrees and
	/// sweeping 150.
	/// </summary>
	internal override GraphicsPath BuildPath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		GraphicsPath result = new GraphicsPath();
		// Width strictly greater than height selects the wide arc sets. A square takes the other
		// branch.
		if (width > height)
		{
			if (flipped)
			{
				result.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 175f, 130f);
				result.AddArc(x + 0.307f * width, y + 0.034f * height, 0.25f * width, 0.371f * height, 205f, 115f);
				result.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 210f, 113f);
				result.AddArc(x + 0.65f * width, y + 0.005f * height, 0.245f * width, 0.4f * height, 230f, 112f);
				result.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 290f, 87f);
				result.AddArc(x + 0.7f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 330f, 110f);
				result.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 0f, 125f);
				result.AddArc(x + 0.356f * width, y + 0.61f * height, 0.313f * width, 0.396f * height, 15f, 140f);
				result.AddArc(x + 0.127f * width, y + 0.555f * height, 0.32f * width, 0.392f * height, 45f, 120f);
				result.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 72f, 145f);
				result.AddArc(x + 0.003f * width, y + 0.34f * height, 0.21f * width, 0.275f * height, 135f, 120f);
			}
			else
			{
				result.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 170f, 150f);
				// In the unflipped branches, StartFigure makes each arc its own figure, so no
				// joining lines appear. In the flipped branches the arcs share one figure, and
				// GraphicsPath links consecutive arc ends with straight lines.
				result.StartFigure();
				result.AddArc(x + 0.307f * width, y + 0.034f * height, 0.25f * width, 0.371f * height, 205f, 115f);
				result.StartFigure();
				result.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 200f, 120f);
				result.StartFigure();
				result.AddArc(x + 0.65f * width, y + 0.005f * height, 0.245f * width, 0.4f * height, 210f, 137f);
				result.StartFigure();
				result.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 290f, 110f);
				result.StartFigure();
				result.AddArc(x + 0.7f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 330f, 110f);
				result.StartFigure();
				result.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 303f, 185f);
				result.StartFigure();
				result.AddArc(x + 0.356f * width, y + 0.61f * height, 0.313f * width, 0.396f * height, 0f, 168f);
				result.StartFigure();
				result.AddArc(x + 0.127f * width, y + 0.555f * height, 0.32f * width, 0.392f * height, 45f, 120f);
				result.StartFigure();
				result.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 55f, 160f);
				result.StartFigure();
				result.AddArc(x + 0.003f * width, y + 0.34f * height, 0.21f * width, 0.275f * height, 90f, 172f);
			}
		}
		else if (flipped)
		{
			result.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 170f, 120f);
			result.AddArc(x + 0.307f * width, y + 0.034f * height, 0.25f * width, 0.371f * height, 227f, 65f);
			result.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 225f, 75f);
			result.AddArc(x + 0.65f * width, y + 0.005f * height, 0.245f * width, 0.4f * height, 240f, 95f);
			result.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 280f, 130f);
			result.AddArc(x + 0.7f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 312f, 125f);
			result.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 0f, 110f);
			result.AddArc(x + 0.356f * width, y + 0.61f * height, 0.313f * width, 0.396f * height, 20f, 117f);
			result.AddArc(x + 0.127f * width, y + 0.555f * height, 0.32f * width, 0.392f * height, 62f, 83f);
			result.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 72f, 167f);
			result.AddArc(x + 0.003f * width, y + 0.34f * height, 0.21f * width, 0.275f * height, 110f, 152f);
		}
		else
		{
			result.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 160f, 140f);
			result.StartFigure();
			result.AddArc(x + 0.307f * width, y + 0.034f * height, 0.25f * width, 0.371f * height, 222f, 81f);
			result.StartFigure();
			result.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 210f, 93f);
			result.StartFigure();
			result.AddArc(x + 0.65f * width, y + 0.005f * height, 0.245f * width, 0.4f * height, 230f, 110f);
			result.StartFigure();
			result.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 280f, 140f);
			result.StartFigure();
			result.AddArc(x + 0.7f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 310f, 135f);
			result.StartFigure();
			result.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 290f, 182f);
			result.StartFigure();
			result.AddArc(x + 0.356f * width, y + 0.61f * height, 0.313f * width, 0.396f * height, 0f, 155f);
			result.StartFigure();
			result.AddArc(x + 0.127f * width, y + 0.555f * height, 0.32f * width, 0.392f * height, 62f, 91f);
			result.StartFigure();
			result.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 72f, 167f);
			result.StartFigure();
			result.AddArc(x + 0.003f * width, y + 0.34f * height, 0.21f * width, 0.275f * height, 90f, 172f);
		}
		// Winding fill makes the overlapping arc regions fill together instead of cancelling each
		// other out, as alternate fill would.
		result.FillMode = FillMode.Winding;
		return result;
	}

	/// <summary>
	/// If bucq handles the bounds, its result is returned as is. Otherwise the offsets and sizes
	/// come from the shape's own rectangle, not from the bounds passed in. For a 400 by 300
	/// rectangle, X grows by about 61.6 and Y by about 50.8, and the size becomes about 228.7 by
	/// 169.5.
	/// </summary>
	internal override RectangleF GetInnerBounds(RectangleF bounds)
	{
		if (bucq(ref bounds))
		{
			return bounds;
		}
		RectangleF rectangleF = new RectangleF(bucg, buch, buci.GetRectangle().Width, buci.GetRectangle().Height);
		bounds.X += rectangleF.Width * 0.154047f;
		bounds.Y += rectangleF.Height * 0.16949153f;
		bounds.Width = rectangleF.Width * 0.57180154f;
		bounds.Height = rectangleF.Height * 0.56497175f;
		return bounds;
	}

	/// <summary>
	/// Raises the flag around the base call so BuildPath builds the flipped outline, then lowers it
	/// for later ordinary renders.
	/// </summary>
	internal override void RenderFlipped(RenderContext context, float x, float y, float width, float height)
	{
		flipped = true;
		base.RenderFlipped(context, x, y, width, height);
		flipped = false;
	}
}
internal abstract class ObjectIdentifiers
{
	/// <summary>
	/// Static fields initialize in textual order, so each parent identifier has to be declared
	/// before the identifiers built from its string. The ?. means a null parent would contribute an
	/// empty string to the concatenation.
	/// </summary>
	public static readonly ObjectIdentifier root = new ObjectIdentifier(StringTable.xjd(-301969560));

	public static readonly ObjectIdentifier branch = new ObjectIdentifier(root?.ToString() + StringTable.xjd(-301957321));

	/// <summary>
	/// leaf reuses the suffix string that branch added to root, and organizationAlt likewise reuses
	/// organization's own suffix.
	/// </summary>
	public static readonly ObjectIdentifier leaf = new ObjectIdentifier(branch?.ToString() + StringTable.xjd(-301957321));

	public static readonly ObjectIdentifier organization = new ObjectIdentifier(root?.ToString() + StringTable.xjd(-301957373));

	public static readonly ObjectIdentifier organizationLeaf = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301957321));

	public static readonly ObjectIdentifier organizationSub = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301957330));

	public static readonly ObjectIdentifier organizationAlt = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301957373));

	public static readonly ObjectIdentifier organizationPolicy = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301957254));

	public static readonly ObjectIdentifier organizationRole = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301957263));

	public static readonly ObjectIdentifier organizationSigning = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301969575));

	public static readonly ObjectIdentifier organizationHash = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301969584));

	public static readonly ObjectIdentifier organizationCipher = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301969585));

	public static readonly ObjectIdentifier organizationMac = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301969594));

	public static readonly ObjectIdentifier organizationAgreement = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301970243));

	public static readonly ObjectIdentifier organizationWrap = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301970261));

	public static readonly ObjectIdentifier organizationKdf = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301970271));

	public static readonly ObjectIdentifier organizationPadding = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301970273));

	public static readonly ObjectIdentifier organizationEncoding = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301970283));

	public static readonly ObjectIdentifier organizationExtension = new ObjectIdentifier(organization?.ToString() + StringTable.xjd(-301970301));

	/// <summary>
	/// Built from its own string, with no link to root.
	/// </summary>
	public static readonly ObjectIdentifier standardRoot = new ObjectIdentifier(StringTable.xjd(-301970183));
}
internal sealed class ExtensionFlags : BoolValue
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int value;

	internal ExtensionFlags(bool isTrue, int index)
	{
		// For example, true with index 5 gives 0x1000005 (16777221), and false with index 5 gives
		// 5. The index is combined with OR, so it must stay below 0x1000000 or it would read as
		// true.
		value = (isTrue ? (16777216 | index) : index);
	}

	private ExtensionFlags(int value)
	{
		this.value = value;
	}

	[SpecialName]
	public override bool IsTrue()
	{
		return (value & 0x1000000) != 0;
	}

	[SpecialName]
	public override BoolValue Invert()
	{
		// Flipping bit 24 keeps the index. For example, 0x1000005 becomes 5.
		return new ExtensionFlags(value ^ 0x1000000);
	}

	[SpecialName]
	public override object GetOptionalValue()
	{
		if (!IsTrue())
		{
			return WorkbookConstants.BoxedFalse;
		}
		return WorkbookConstants.BoxedTrue;
	}

	public override NumberValue Validate(EvalContext3 context, ConversionMode mode)
	{
		// Produces a numeric value only when the mode includes awvb or the context's adrp.cjah()
		// is true. Otherwise it returns null.
		if ((mode & ConversionMode.awvb) != 0 || context.adrp.cjah())
		{
			if (!IsTrue())
			{
				return NumberValue.aiug;
			}
			return NumberValue.aiuh;
		}
		return null;
	}

	public override StringValue2 GetKind(EvalContext3 context)
	{
		if (!IsTrue())
		{
			return StringValue2.bzhs;
		}
		return StringValue2.bzhr;
	}

	/// <summary>
	/// Against another scalar, which is cast to BoolValue, true ranks above false and equal values
	/// give 0. Against anything else the result is 3 minus the other value's kind, so a kind of 1
	/// gives 2.
	/// </summary>
	public override int CompareTo(object obj)
	{
		FormulaValue2 other = (FormulaValue2)obj;
		if (other.IsScalar())
		{
			if (IsTrue())
			{
				if (!((BoolValue)other).IsTrue())
				{
					return 1;
				}
				return 0;
			}
			if (!((BoolValue)other).IsTrue())
			{
				return 0;
			}
			return -1;
		}
		return 3 - (int)other.GetValueKind();
	}

	public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
	{
		BitOps.awxg(value, buffer);
		// After awxg writes the value, the payload size is advanced by 2.
		buffer.PayloadSize += 2;
		return this;
	}

	public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
	{
		BitOps.awxg(value, buffer, 0);
		// Appends byte 29 and then the flag bit. For example, 0x1000005 adds the bytes 29 and 1.
		buffer.Buffer[buffer.PayloadSize++] = 29;
		buffer.Buffer[buffer.PayloadSize++] = (byte)(value >> 24 & 1);
		return this;
	}

	[SpecialName]
	public override int Index()
	{
		// Returns the whole packed value including the flag, so true with index 5 gives 16777221,
		// not 5.
		return value;
	}

	public override Token2 FromIndex(int offset)
	{
		// A zero offset returns this same instance. Any other offset builds a new token from the
		// value that awxh computes.
		if (offset == 0)
		{
			return this;
		}
		return new ExtensionFlags(BitOps.awxh(value, offset));
	}

	public override Token2 Reset()
	{
		// Drops the index and returns the shared true or false instance.
		if (!IsTrue())
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The text is the awxg rendering of the packed value followed by one of two fixed strings,
		// chosen by the flag.
		BitOps.awxg(value, stringBuilder);
		stringBuilder.Append(IsTrue() ? StringTable.xjd(-301351961) : StringTable.xjd(-301351972));
		return stringBuilder.ToString();
	}
}
