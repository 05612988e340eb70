/// <summary>
/// Mutable record of values gathered while parsing a font. Almost every value sits in its own field
/// with a plain getter and setter, and none of them checks its input. Many fields start at a
/// sentinel (-1, int.MinValue or long.MinValue) so that callers can tell an unset value from a real
/// zero. Only Matrix() substitutes a default at read time. The CffFont2 owner comes from the
/// constructor or from AssignOwner.
/// </summary>
internal sealed class FontParseState
{
	private bool isReady;

	/// <summary>
	/// The six index fields start at -1, meaning not yet set; the setters accept any value,
	/// including negatives.
	/// </summary>
	private int firstIndex = -1;

	private int secondIndex = -1;

	private int thirdIndex = -1;

	private int fourthIndex = -1;

	private int fifthIndex = -1;

	private int sixthIndex = -1;

	private bool isDirty;

	private long offset;

	private int revision;

	/// <summary>
	/// Stays null until SetMatrix is called, which lets Matrix() and RawMatrix() answer differently
	/// for an unset matrix.
	/// </summary>
	private Aspose.Font.TransformationMatrix matrix;

	private int stage = -1;

	/// <summary>
	/// Starts as FontDefaults.DefaultBBox rather than null, so BoundingBox() returns a box even
	/// before any parse step sets one.
	/// </summary>
	private Aspose.Font.FontBBox boundingBox = FontDefaults.DefaultBBox;

	private int leading;

	private double[] widths = FontDefaults.EmptyDoubles;

	private long startPosition;

	private long endPosition;

	/// <summary>
	/// These four long fields use long.MinValue as their unset marker, so compare against it rather
	/// than against zero.
	/// </summary>
	private long lastTouch = long.MinValue;

	private long upperLimit = long.MinValue;

	private long lowerLimit = long.MinValue;

	private long checksum = long.MinValue;

	private int slot = -1;

	private int[] codes = FontDefaults.EmptyGlyphIndices;

	private int weight = -1;

	private int height = -1;

	private int left = -1;

	private int right = -1;

	private int tag;

	private int index;

	private int group;

	/// <summary>
	/// Starts at 8720 rather than zero; SetVersion overwrites it without any check.
	/// </summary>
	private int version = 8720;

	private int cursor = -1;

	/// <summary>
	/// Minimum and Maximum both start at int.MinValue, so an unset pair reads as equal.
	/// </summary>
	private int minimum = int.MinValue;

	private int maximum = int.MinValue;

	private int selected = -1;

	/// <summary>
	/// Defaults are -100 and 50; the setters do not keep MinBound below MaxBound.
	/// </summary>
	private long minBound = -100L;

	private long maxBound = 50L;

	/// <summary>
	/// Defaults to 2 until SetPrecision replaces it.
	/// </summary>
	private int precision = 2;

	private CffFont2 owner;

	/// <summary>
	/// Binds the owner at construction; the parameterless form below leaves it null until
	/// AssignOwner runs.
	/// </summary>
	internal FontParseState(CffFont2 value)
	{
		owner = value;
	}

	internal FontParseState()
	{
	}

	internal bool IsReady()
	{
		return isReady;
	}

	internal void SetReady(bool value)
	{
		isReady = value;
	}

	public int FirstIndex()
	{
		return firstIndex;
	}

	public void SetFirstIndex(int value)
	{
		firstIndex = value;
	}

	public int SecondIndex()
	{
		return secondIndex;
	}

	public void SetSecondIndex(int value)
	{
		secondIndex = value;
	}

	public int ThirdIndex()
	{
		return thirdIndex;
	}

	public void SetThirdIndex(int value)
	{
		thirdIndex = value;
	}

	public int FourthIndex()
	{
		return fourthIndex;
	}

	public void SetFourthIndex(int value)
	{
		fourthIndex = value;
	}

	public int FifthIndex()
	{
		return fifthIndex;
	}

	public void SetFifthIndex(int value)
	{
		fifthIndex = value;
	}

	public int SixthIndex()
	{
		return sixthIndex;
	}

	public void SetSixthIndex(int value)
	{
		sixthIndex = value;
	}

	public bool IsDirty()
	{
		return isDirty;
	}

	public void SetDirty(bool value)
	{
		isDirty = value;
	}

	public long Offset()
	{
		return offset;
	}

	public void SetOffset(long value)
	{
		offset = value;
	}

	public long MinBound()
	{
		return minBound;
	}

	public void SetMinBound(long value)
	{
		minBound = value;
	}

	public long MaxBound()
	{
		return maxBound;
	}

	public void SetMaxBound(long value)
	{
		maxBound = value;
	}

	public int Revision()
	{
		return revision;
	}

	public void SetRevision(int value)
	{
		revision = value;
	}

	public int Precision()
	{
		return precision;
	}

	public void SetPrecision(int value)
	{
		precision = value;
	}

	/// <summary>
	/// Falls back to FontDefaults.FontMatrix when no matrix was set, so callers never receive null
	/// here.
	/// </summary>
	public Aspose.Font.TransformationMatrix Matrix()
	{
		if (matrix != null)
		{
			return matrix;
		}
		return FontDefaults.FontMatrix;
	}

	public void SetMatrix(Aspose.Font.TransformationMatrix value)
	{
		matrix = value;
	}

	/// <summary>
	/// Returns the stored field as is, null when unset, for callers that must know whether a matrix
	/// was given explicitly.
	/// </summary>
	internal Aspose.Font.TransformationMatrix RawMatrix()
	{
		return matrix;
	}

	public int Stage()
	{
		return stage;
	}

	public void SetStage(int value)
	{
		stage = value;
	}

	public Aspose.Font.FontBBox BoundingBox()
	{
		return boundingBox;
	}

	public void SetBoundingBox(Aspose.Font.FontBBox value)
	{
		boundingBox = value;
	}

	public int Leading()
	{
		return leading;
	}

	public void SetLeading(int value)
	{
		leading = value;
	}

	/// <summary>
	/// Returns the stored array reference itself, not a copy, so writes through it change the
	/// state's widths.
	/// </summary>
	public double[] Widths()
	{
		return widths;
	}

	public void SetWidths(double[] value)
	{
		widths = value;
	}

	internal long StartPosition()
	{
		return startPosition;
	}

	internal void SetStartPosition(long value)
	{
		startPosition = value;
	}

	internal long EndPosition()
	{
		return endPosition;
	}

	internal void SetEndPosition(long value)
	{
		endPosition = value;
	}

	internal long LastTouch()
	{
		return lastTouch;
	}

	internal void SetLastTouch(long value)
	{
		lastTouch = value;
	}

	internal long UpperLimit()
	{
		return upperLimit;
	}

	internal void SetUpperLimit(long value)
	{
		upperLimit = value;
	}

	internal long LowerLimit()
	{
		return lowerLimit;
	}

	internal void SetLowerLimit(long value)
	{
		lowerLimit = value;
	}

	internal long Checksum()
	{
		return checksum;
	}

	internal void SetChecksum(long value)
	{
		checksum = value;
	}

	public int Slot()
	{
		return slot;
	}

	public void SetSlot(int value)
	{
		slot = value;
	}

	public int[] Codes()
	{
		return codes;
	}

	/// <summary>
	/// Stores the given reference directly; a later change to the caller's array shows up through
	/// Codes().
	/// </summary>
	public void SetCodes(int[] value)
	{
		codes = value;
	}

	public int Weight()
	{
		return weight;
	}

	public void SetWeight(int value)
	{
		weight = value;
	}

	public int Height()
	{
		return height;
	}

	public void SetHeight(int value)
	{
		height = value;
	}

	public int Left()
	{
		return left;
	}

	public void SetLeft(int value)
	{
		left = value;
	}

	public int Right()
	{
		return right;
	}

	public void SetRight(int value)
	{
		right = value;
	}

	public int Tag()
	{
		return tag;
	}

	public void SetTag(int value)
	{
		tag = value;
	}

	public int Index()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public int Group()
	{
		return group;
	}

	public void SetGroup(int value)
	{
		group = value;
	}

	public int Version()
	{
		return version;
	}

	public void SetVersion(int value)
	{
		version = value;
	}

	public int Cursor()
	{
		return cursor;
	}

	public void SetCursor(int value)
	{
		cursor = value;
	}

	internal int Minimum()
	{
		return minimum;
	}

	internal void SetMinimum(int value)
	{
		minimum = value;
	}

	internal int Maximum()
	{
		return maximum;
	}

	internal void SetMaximum(int value)
	{
		maximum = value;
	}

	public int Selected()
	{
		return selected;
	}

	public void SetSelected(int value)
	{
		selected = value;
	}

	internal void AssignOwner(CffFont2 value)
	{
		owner = value;
	}
}
