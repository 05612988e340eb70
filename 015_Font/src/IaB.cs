/*
 * Holds small font-reading types: a header record, a point mover for outline adjustment, a
 * settings bag, two table entry types, a pixel, and a mapper that turns subtable records into
 * builder objects according to their format flag. CharacterMapper is the main path. SelectMap
 * lazily builds one GlyphDrawer per side and caches it, and the dby resolver sends each subtable
 * index to CreatePrimaryEntry or CreateFallbackEntry depending on whether the map is abw.
 * ComponentRecord.ReadFrom places the reader relative to the inherited version value, so that
 * value must be set before it runs.
 */
using System;

/// <summary>
/// Exposes header values through getters only; no member of this class assigns the fields.
/// </summary>
internal sealed class FontHeader2 : GlyphTableBase
{
	private int revision;

	private short flags;

	private short unitsPerEm;

	private ushort style;

	private Bounds minBounds;

	private Bounds maxBounds;

	public int GetRevision()
	{
		return revision;
	}

	public short GetFlags()
	{
		return flags;
	}

	public short GetUnitsPerEm()
	{
		return unitsPerEm;
	}

	public ushort GetStyle()
	{
		return style;
	}

	public Bounds GetMinBounds()
	{
		return minBounds;
	}

	public Bounds GetMaxBounds()
	{
		return maxBounds;
	}
}

internal sealed class DistanceWeighting : AccumulatorBase
{
	/// <summary>
	/// Kept as passed in, not normalized; its Euclidean length is cached once in length for use by
	/// Project.
	/// </summary>
	private Vector2D direction;

	private double length;

	public DistanceWeighting(Vector2D tfMatrix)
	{
		direction = tfMatrix;
		// For direction (3,4) the length is 5; a zero vector gives 0, and Project then returns NaN
		// or infinity instead of throwing, since this is double division.
		length = System.Math.Sqrt(direction.GetX() * direction.GetX() + direction.GetY() * direction.GetY());
	}

	public override double Project(double dfX, double dfY)
	{
		// Signed component of the point along the direction, found as the dot product divided by
		// length: with direction (3,4) and point (1,2) the result is (3+8)/5 = 2.2.
		return (dfX * direction.GetX() + dfY * direction.GetY()) / length;
	}

	/// <summary>
	/// Shifts the point by dist times the raw direction, so the move is dist multiplied by the
	/// direction's length rather than dist itself: direction (3,4) with dist 2 moves the point by
	/// (6,8). It also sets both flags to true after the move.
	/// </summary>
	public override void Accumulate(OutlineData outline, int pointIndex, double dist)
	{
		double num = direction.GetX() * dist;
		double num2 = direction.GetY() * dist;
		outline.XCoords[pointIndex] += num;
		outline.YCoords[pointIndex] += num2;
		outline.IsVisited[pointIndex] = true;
		outline.IsImplied[pointIndex] = true;
	}
}

/// <summary>
/// Mutable settings with paired getters and setters and no validation; the array setters store the
/// caller's reference, so later edits to that array show through the getters.
/// </summary>
internal sealed class RenderOptions
{
	private SegmentHolder layout;

	private string name;

	private string author;

	private string label;

	private SegmentHolder fallback;

	private int count;

	private double[] xValues;

	private double[] yValues;

	private double[] zValues;

	private double[] weights;

	private double threshold;

	private int width;

	private int height;

	private string prefix;

	private string suffix;

	private string locale;

	private string tag;

	private bool enabled;

	private int depth;

	private int offset;

	private int limit;

	private string comment;

	private bool visible;

	public RenderOptions()
	{
		// Only layout gets a default instance; fallback, the strings and the arrays stay null, and
		// the numbers stay zero, until set.
		layout = new SegmentHolder();
	}

	public SegmentHolder GetLayout()
	{
		return layout;
	}

	public void SetLayout(SegmentHolder value)
	{
		layout = value;
	}

	public SegmentHolder GetFallback()
	{
		return fallback;
	}

	public void SetFallback(SegmentHolder value)
	{
		fallback = value;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public string GetAuthor()
	{
		return author;
	}

	public void SetAuthor(string value)
	{
		author = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public int GetCount()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}

	public double[] GetXValues()
	{
		return xValues;
	}

	public void SetXValues(double[] value)
	{
		xValues = value;
	}

	public double[] GetYValues()
	{
		return yValues;
	}

	public void SetYValues(double[] value)
	{
		yValues = value;
	}

	public double[] GetZValues()
	{
		return zValues;
	}

	public void SetZValues(double[] value)
	{
		zValues = value;
	}

	public double[] GetWeights()
	{
		return weights;
	}

	public void SetWeights(double[] value)
	{
		weights = value;
	}

	public double GetThreshold()
	{
		return threshold;
	}

	public void SetThreshold(double value)
	{
		threshold = value;
	}

	public int GetWidth()
	{
		return width;
	}

	public void SetWidth(int value)
	{
		width = value;
	}

	public int GetHeight()
	{
		return height;
	}

	public void SetHeight(int value)
	{
		height = value;
	}

	public string GetPrefix()
	{
		return prefix;
	}

	public void SetPrefix(string value)
	{
		prefix = value;
	}

	public string GetSuffix()
	{
		return suffix;
	}

	public void SetSuffix(string value)
	{
		suffix = value;
	}

	public string GetLocale()
	{
		return locale;
	}

	public void SetLocale(string value)
	{
		locale = value;
	}

	public string GetTag()
	{
		return tag;
	}

	public void SetTag(string value)
	{
		tag = value;
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public int GetDepth()
	{
		return depth;
	}

	public void SetDepth(int value)
	{
		depth = value;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public int GetLimit()
	{
		return limit;
	}

	public void SetLimit(int value)
	{
		limit = value;
	}

	public string GetComment()
	{
		return comment;
	}

	public void SetComment(string value)
	{
		comment = value;
	}

	public bool GetVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}
}

internal sealed class ComponentRecord : Entry
{
	private ushort index;

	private Entry next;

	public ushort GetIndex()
	{
		return index;
	}

	public Entry GetNext()
	{
		return next;
	}

	internal override string GetLabel()
	{
		return StringDecoder.GetString(1905192337);
	}

	internal override void ReadFrom(BinaryFontReader reader)
	{
		// Seeks only when the reader is not already two bytes past version, so a reader that is
		// already in place skips the seek; those two bytes come before the index.
		if (reader.GetPosition() != (long)(version + 2u))
		{
			reader.SeekTo(version + 2u);
		}
		index = reader.ReadUInt16();
		uint offset = reader.ReadUInt32();
		// The 32-bit offset is relative to version, so version + offset gives an absolute
		// position; this is uint arithmetic, so a sum past 2^32 wraps around instead of throwing.
		next = CompositeGlyphRecord.fgk(version + offset, reader, index);
	}
}

internal sealed class CharacterMapper : GlyphResolver, aad
{
	private Aspose.Font.Ttf.TtfFont font;

	private GlyphDrawer primaryDrawer;

	private GlyphDrawer fallbackDrawer;

	private FontContext2 context;

	public CharacterMapper(Aspose.Font.Ttf.TtfFont ttf, FontContext2 naming)
	{
		font = ttf;
		context = naming;
	}

	ChainedLookup GlyphResolver.dby(CMapTable platformID, int index)
	{
		// Indexes for the abw map are resolved against nkr's subtables, and all others against
		// nkt's, the same split SelectMap uses to pick drawer sources.
		if (platformID == CMapTable.abw)
		{
			return CreatePrimaryEntry(index, platformID);
		}
		return CreateFallbackEntry(index, platformID);
	}

	/// <summary>
	/// Creates each drawer on its first request and returns that same instance afterwards; every
	/// platformID other than abw shares the one fallback drawer.
	/// </summary>
	public GlyphVisitorBase SelectMap(CMapTable platformID)
	{
		if (platformID == CMapTable.abw)
		{
			if (primaryDrawer == null)
			{
				primaryDrawer = new GlyphDrawer(font.TtfTables.nkr().hul(), platformID, this);
			}
			return primaryDrawer;
		}
		if (fallbackDrawer == null)
		{
			fallbackDrawer = new GlyphDrawer(font.TtfTables.nkt().hul(), platformID, this);
		}
		return fallbackDrawer;
	}

	private ChainedLookup CreatePrimaryEntry(int index, CMapTable platformId)
	{
		fo table = font.TtfTables.nkr().ljv()[index];
		// The format flag picks the builder: flags 4 and 6 share RecordTableBuilder, and 7 or any
		// unlisted value returns null, which callers must handle.
		switch (table.GetFlags())
		{
		case 1:
			return new FontSetBuilder(table, platformId, index);
		case 2:
			return new SubstitutionBuilder(table, platformId, index);
		case 3:
			return new adn(table, platformId, index);
		case 4:
		case 6:
			return new RecordTableBuilder(table, platformId, index);
		case 5:
			return new LookupBinder(table, platformId, index);
		case 8:
			return new GlyphSourceBuilder(table, platformId, this, index);
		default:
			return null;
		}
	}

	private ChainedLookup CreateFallbackEntry(int index, CMapTable platformId)
	{
		CompositeGlyphRecord record = font.TtfTables.nkt().gmr()[index];
		return CreateFallbackEntry(record, platformId, index);
	}

	/// <summary>
	/// Public so that a record already in hand can become a builder without an index lookup;
	/// formats 5 to 7 also receive this mapper, and flags outside 1 to 7 return null.
	/// </summary>
	public ChainedLookup CreateFallbackEntry(CompositeGlyphRecord record, CMapTable platformId, int index)
	{
		switch (record.GetFlags())
		{
		case 1:
			return new SegmentBuilder(record, platformId, index);
		case 2:
			return new ContextBinder(record, platformId, index);
		case 3:
			return new FontGlyphBuilder(record, platformId, index);
		case 4:
			return new SubtableLoader(record, platformId, index);
		case 5:
			return new PrimaryRendererFactory(record, platformId, this, index);
		case 6:
			return new OutlineRendererFactory(record, platformId, this, index);
		case 7:
			return new FontResolver(record, platformId, this, index);
		default:
			return null;
		}
	}
}

internal sealed class EntryList : Entry
{
	private GlyphIdMapping owner;

	private System.Collections.Generic.List<ItemCollection> items = new System.Collections.Generic.List<ItemCollection>();

	internal EntryList(long dataOffset, int dataSize) : base(dataOffset, dataSize)
	{
	}

	public GlyphIdMapping GetOwner()
	{
		return owner;
	}

	public int GetItemCount()
	{
		return items.Count;
	}

	/// <summary>
	/// An index outside 0 to GetItemCount() - 1 throws ArgumentOutOfRangeException, as List
	/// indexing does.
	/// </summary>
	public ItemCollection this[int index]
	{
		get
		{
			return items[index];
		}
	}

	public ItemCollection[] ToItemArray()
	{
		// Returns a new array, so changing it leaves the list unchanged, although the
		// ItemCollection objects themselves are shared.
		return items.ToArray();
	}

	internal override string GetLabel()
	{
		return StringDecoder.GetString(1905189859);
	}
}

/// <summary>
/// Four independent byte channels, each from 0 to 255, stored separately with no packing or
/// premultiplication.
/// </summary>
internal sealed class RgbaPixel
{
	private byte red;

	private byte green;

	private byte blue;

	private byte alpha;

	/// <summary>Red color value</summary>
	/// <remarks>Red color value</remarks>
	public byte GetRed()
	{
		return red;
	}

	public void SetRed(byte value)
	{
		red = value;
	}

	/// <summary>Green color value</summary>
	/// <remarks>Green color value</remarks>
	public byte GetGreen()
	{
		return green;
	}

	public void SetGreen(byte value)
	{
		green = value;
	}

	/// <summary>Blue color value</summary>
	/// <remarks>Blue color value</remarks>
	public byte GetBlue()
	{
		return blue;
	}

	public void SetBlue(byte value)
	{
		blue = value;
	}

	public byte GetAlpha()
	{
		return alpha;
	}

	public void SetAlpha(byte value)
	{
		alpha = value;
	}
}
