/// <summary>
/// Lays out a run of glyphs along one axis and changes their origins in place. The constructor
/// reads the orientation and a point tracker from a TextBuffer3 source, and Move records the scale
/// and flip. EnsureLoaded, reached through GetExtent or GetOffsets, applies optional spacing and
/// gap filling through ApplySpacing, then scaling through ApplyScale. Once loading has happened,
/// SetCenter shifts the origins by the change in center. The mapping queries such as GetIndexAt and
/// GetSubpath walk CharacterIndices in step with the glyphs, each glyph taking as many entries as
/// CountBetween reports for it, and most queries return an empty or zero result when Glyphs is
/// null.
/// </summary>
internal sealed class PathLayout : IPathGeometry
{
    /// <summary>
    /// Offsets of each glyph origin along the layout axis, measured from the first origin. Null
    /// means GetOffsets must rebuild them, and Move clears this when the scale or flip changes.
    /// </summary>
    internal float[] CachedOffsets;
    internal PointTracker Tracker;
    /// <summary>
    /// Lookup tables filled by the static constructor, keyed by insertion position starting at 0.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<int, TextBuffer3> PrimaryTypes;
    internal static System.Collections.Generic.Dictionary<int, TextBuffer3> SecondaryTypes;

    /// <summary>
    /// Character indices for all glyphs laid end to end: glyph 0 owns the first CountBetween(0, 0)
    /// entries, glyph 1 the next run, and so on. The index-mapping methods read it in that order.
    /// </summary>
    internal int[] CharacterIndices;

    /// <summary>
    /// Scale factors that ApplyScale applies relative to the first origin. Move keeps only the
    /// factor on the layout axis and forces the other to 1.
    /// </summary>
    internal float ScaleX = 1f;
    internal float ScaleY = 1f;
    /// <summary>
    /// Field initializers run before the constructor body, and the constructor shown here sets this
    /// back to null.
    /// </summary>
    internal GlyphLayout Glyphs = new GlyphLayout(null, new ShapeElement2[0], new CultureSettings());
    /// <summary>
    /// Chooses the layout axis. True means Y coordinates carry the advance for offsets, spacing and
    /// Move's scale; false means X does.
    /// </summary>
    internal bool IsVertical = true;
    private bool isShifted;
    /// <summary>
    /// Set by EnsureLoaded after spacing and scaling run. Move clears it so the next EnsureLoaded
    /// runs them again, and SetCenter shifts origins only while this flag or isShifted is set.
    /// </summary>
    private bool isLoaded;
    internal bool IsFlipped = true;
    /// <summary>
    /// Total size of the run. ApplySpacing returns it, ApplyScale multiplies it by the scale, and
    /// GetExtent reads it after EnsureLoaded.
    /// </summary>
    internal System.Drawing.PointF CachedExtent;
    internal System.Drawing.PointF Center;
    internal System.Drawing.PointF AnchorPoint;
    internal TextBuffer3 Source;
    private bool isMeasured;

    private static readonly TextBuffer3 PrimaryTypeD;
    private static readonly TextBuffer3 PrimaryTypeE;
    private static readonly TextBuffer3 PrimaryTypeF;
    private static readonly TextBuffer3 PrimaryTypeA;
    public static readonly TextBuffer3 AnchorKind;
    public static readonly TextBuffer3 AlternateAnchorKind;
    public static readonly TextBuffer3 RotationKind;
    public static readonly TextBuffer3 TextKind;
    private static readonly TextBuffer3 PrimaryTypeB;
    private static readonly TextBuffer3 PrimaryTypeC;
    private static readonly TextBuffer3 ExtraType;
    public static readonly TextBuffer3 SecondaryTypeA;
    public static readonly TextBuffer3 MarkerKind;
    public static readonly TextBuffer3 AlternateMarkerKind;
    public static readonly TextBuffer3 SecondaryTypeB;
    private static readonly TextBuffer3 OrientationKey;
    private static readonly TextBuffer3 VerticalOrientation;

    /// <summary>
    /// Each table key is the table's Count at the moment of the Add, so the insertion order below
    /// fixes the numbering. PrimaryTypes maps 0 to PrimaryTypeA, 1 to B, 2 to C, 3 to D, 4 to E and
    /// 5 to F; SecondaryTypes maps 0 to SecondaryTypeA and 1 to SecondaryTypeB.
    /// </summary>
    static PathLayout()
    {
    	PrimaryTypes = new System.Collections.Generic.Dictionary<int, TextBuffer3>();
    	SecondaryTypes = new System.Collections.Generic.Dictionary<int, TextBuffer3>();

    	PrimaryTypeD = new TextBuffer3(StringDecoder2.DecodeString(1580565930));
    	PrimaryTypeE = new TextBuffer3(StringDecoder2.DecodeString(1580565922));
    	PrimaryTypeF = new TextBuffer3(StringDecoder2.DecodeString(1579632241));
    	PrimaryTypeA = new TextBuffer3(StringDecoder2.DecodeString(1579632136));
    	AnchorKind = new TextBuffer3(StringDecoder2.DecodeString(1579632131));
    	AlternateAnchorKind = new TextBuffer3(StringDecoder2.DecodeString(1579632169));
    	RotationKind = new TextBuffer3(StringDecoder2.DecodeString(1579632178));
    	TextKind = new TextBuffer3(StringDecoder2.DecodeString(1579632365));
    	PrimaryTypeB = new TextBuffer3(StringDecoder2.DecodeString(1579632270));
    	PrimaryTypeC = new TextBuffer3(StringDecoder2.DecodeString(1579632287));
    	ExtraType = new TextBuffer3(StringDecoder2.DecodeString(1579632298));
    	SecondaryTypeA = new TextBuffer3(StringDecoder2.DecodeString(1579632307));
    	MarkerKind = new TextBuffer3(StringDecoder2.DecodeString(1579630912));
    	AlternateMarkerKind = new TextBuffer3(StringDecoder2.DecodeString(1579630959));
    	SecondaryTypeB = new TextBuffer3(StringDecoder2.DecodeString(1579630960));
    	OrientationKey = new TextBuffer3(StringDecoder2.DecodeString(1579630850));
    	VerticalOrientation = new TextBuffer3(StringDecoder2.DecodeString(1579630895));

    	// The fields must be assigned above before these Adds, because each Add stores whatever
    	// the field holds at that moment. The interleaved SecondaryTypes Adds do not change the
    	// PrimaryTypes numbering.
    	PrimaryTypes.Add(PrimaryTypes.Count, PrimaryTypeA);
    	PrimaryTypes.Add(PrimaryTypes.Count, PrimaryTypeB);
    	PrimaryTypes.Add(PrimaryTypes.Count, PrimaryTypeC);
    	SecondaryTypes.Add(SecondaryTypes.Count, SecondaryTypeA);
    	SecondaryTypes.Add(SecondaryTypes.Count, SecondaryTypeB);
    	PrimaryTypes.Add(PrimaryTypes.Count, PrimaryTypeD);
    	PrimaryTypes.Add(PrimaryTypes.Count, PrimaryTypeE);
    	PrimaryTypes.Add(PrimaryTypes.Count, PrimaryTypeF);
    }

    /// <summary>
    /// When the source holds no tracker value, a new PointTracker over an empty GraphicsPath is
    /// used, so Tracker is assigned on every path through the constructor.
    /// </summary>
    public PathLayout(TextBuffer3 source, int[] characterIndices, System.Drawing.PointF center, CultureSettings culture)
    {
    	Source = source;

    	Center = center;
    	CharacterIndices = characterIndices;

    	Glyphs = null;

    	if (Source != null)
    		Source.PeekPrevious();

    	// The orientation is looked up with the same key number that OrientationKey is built from
    	// and compared with VerticalOrientation. Any other value, or a missing one, gives a
    	// horizontal layout.
    	IsVertical = source.GetValue(StringDecoder2.DecodeString(1579630850)) == VerticalOrientation;

    	if (source.GetValue(StringDecoder2.DecodeString(1579630900)) != null)
    		Tracker = (PointTracker)source.GetValue(StringDecoder2.DecodeString(1579630900));
    	else
    		Tracker = new PointTracker(new System.Drawing.Drawing2D.GraphicsPath());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public GlyphLayout GetMarker()
    {
    	return Glyphs;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetCenter()
    {
    	return Center;
    }

    /// <summary>
    /// Moving the center translates every origin, including the trailing one at index count, by the
    /// difference. For example, moving from (0, 0) to (5, -2) turns an origin at (3, 4) into (8,
    /// 2). Before loading, while isLoaded and isShifted are both false, only the stored Center
    /// changes.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void SetCenter(System.Drawing.PointF center)
    {
    	if (center.X != Center.X || center.Y != Center.Y)
    	{
    		if ((isShifted || isLoaded) && Glyphs != null)
    		{
    			float shiftX = center.X - Center.X;
    			float shiftY = center.Y - Center.Y;

    			int count = Glyphs.GetLength();
    			// Coordinates come back interleaved as x0, y0, x1, y1 and so on, one pair per
    			// origin, count + 1 pairs in all. That is why the loop runs while i <= count.
    			float[] coordinates = Glyphs.GetGlyphCoordinates(0, count + 1, null);
    			System.Drawing.PointF point = default(System.Drawing.PointF);

    			for (int i = 0; i <= count; i++)
    			{
    				point.X = coordinates[2 * i] + shiftX;
    				point.Y = coordinates[2 * i + 1] + shiftY;

    				Glyphs.SetGlyphOrigin(i, point);
    			}
    		}
    		Center = center;
    		isMeasured = false;
    	}
    }

    /// <summary>
    /// Example: on a vertical layout, Move(2, 3, false) stores ScaleX 1 and ScaleY 3. Any change
    /// clears the loaded state and the cached offsets, so the next EnsureLoaded scales the origins
    /// as they stand at that point.
    /// </summary>
    public void Move(float scaleX, float scaleY, bool flipped)
    {
    	if (IsVertical)
    		scaleX = 1f;
    	else
    		scaleY = 1f;

    	if (scaleX != ScaleX || scaleY != ScaleY || flipped != IsFlipped)
    	{
    		isLoaded = false;
    		CachedOffsets = null;
    		isMeasured = false;
    		ScaleX = scaleX;
    		ScaleY = scaleY;
    		IsFlipped = flipped;
    	}
    }

    /// <summary>
    /// Returns the glyph's box, or a default-constructed PlacementInfo when there are no glyphs.
    /// </summary>
    public PlacementInfo GetSegment(int index)
    {
    	if (Glyphs != null)
    	{
    		return Glyphs.GetGlyphBox(index);
    	}

    	return new PlacementInfo();
    }

    public ShapeParameters CreateParameters()
    {
    	return new ShapeParameters();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount()
    {
    	if (Glyphs != null)
    	{
    		return Glyphs.GetLength();
    	}

    	return 0;
    }

    /// <summary>
    /// Number of characters that the glyphs from start to end cover, as GlyphLayout reports it, or
    /// zero without glyphs. The mapping methods call it with start equal to end to get one glyph's
    /// share of CharacterIndices.
    /// </summary>
    public int CountBetween(int start, int end)
    {
    	if (Glyphs != null)
    	{
    		return Glyphs.CountCharacters(start, end);
    	}

    	return 0;
    }

    /// <summary>
    /// Reads an integer flag value from the source and tests only bit 0. Flags 2 gives true and
    /// flags 3 gives false; a missing value counts as 0 and so gives true.
    /// </summary>
    internal bool IsUpright()
    {
    	Source.PeekPrevious();
    	int flags = 0;

    	if (Source.GetValue(StringDecoder2.DecodeString(1579631045)) != null)
    		flags = (int)Source.GetValue(StringDecoder2.DecodeString(1579631045));

    	return (flags & 1) == 0;
    }

    /// <summary>
    /// Runs spacing and scaling first, so the extent reflects both.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetExtent()
    {
    	EnsureLoaded();

    	return CachedExtent;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Drawing2D.GraphicsPath GetOutline()
    {
    	if (Glyphs != null)
    	{
    		return Glyphs.GetCombinedPath();
    	}

    	return new System.Drawing.Drawing2D.GraphicsPath();
    }

    /// <summary>
    /// Example: a vertical run with origin Y values 10, 14 and 20 gives offsets 0, 4 and 10. The
    /// array has one entry per origin including the end origin, and is empty when there are no
    /// glyphs. Because the values are relative to the first origin, a SetCenter shift leaves them
    /// valid, and in this class only Move clears the cache.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public float[] GetOffsets()
    {
    	if (CachedOffsets != null)
    		return CachedOffsets;

    	if (!isLoaded)
    		EnsureLoaded();

    	int count = 0;

    	// The empty result stays cached when there are no glyphs, so later calls return it without
    	// loading again.
    	CachedOffsets = new float[0];
    	if (Glyphs != null)
    	{
    		count = Glyphs.GetLength();
    		float[] coordinates = Glyphs.GetGlyphCoordinates(0, count + 1, null);
    		CachedOffsets = new float[count + 1];
    		int axis = 0;

    		if (IsVertical)
    			axis = 1;

    		float start = coordinates[axis];
    		for (int i = 0; i < count + 1; i++)
    		{
    			CachedOffsets[i] = coordinates[2 * i + axis] - start;
    		}
    	}

    	return CachedOffsets;
    }

    public System.Drawing.Drawing2D.GraphicsPath GetPath(int index)
    {
    	return new System.Drawing.Drawing2D.GraphicsPath();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.RectangleF GetBounds()
    {
    	if (Glyphs != null)
    	{
    		return Glyphs.ComputeLayoutBounds(Source);
    	}

    	return default(System.Drawing.RectangleF);
    }

    /// <summary>
    /// The index is ignored; every glyph gets the snapped rotation from ReadRotation.
    /// </summary>
    public float GetWeight(int index)
    {
    	return ReadRotation();
    }

    /// <summary>
    /// The bounds may come in either order. The walk keeps position in CharacterIndices at the
    /// first character of the current glyph. The result is null unless some glyph whose first
    /// character falls in [start, end] has a glyph path, in which case a new GraphicsPath is
    /// returned.
    /// </summary>
    public System.Drawing.Drawing2D.GraphicsPath GetSubpath(int start, int end)
    {
    	if (start > end)
    	{
    		int temp = start;
    		start = end;
    		end = temp;
    	}
    	System.Drawing.Drawing2D.GraphicsPath path = null;
    	int position = 0;

    	int count = GetCount();
    	for (int i = 0; i < count; i++)
    	{
    		int characterIndex = CharacterIndices[position];

    		if (characterIndex >= start && characterIndex <= end && Glyphs.HasGlyph(i) && Glyphs.GetGlyphPath(i) != null && path == null)
    			path = new System.Drawing.Drawing2D.GraphicsPath();

    		position += CountBetween(i, i);
    		// Clamping keeps the next read in range when the glyph counts cover more entries than
    		// CharacterIndices holds.
    		if (position >= CharacterIndices.Length)
    			position = CharacterIndices.Length - 1;
    	}

    	return path;
    }

    /// <summary>
    /// Tests whether the two values lie within 1e-05 of each other: (1.000001, 1) gives true and
    /// (1, 1.1) gives false.
    /// </summary>
    public static bool IsLessOrEqual(float value, float other)
    {
    	return value + 1e-05f > other && value - 1e-05f < other;
    }

    /// <summary>
    /// Prefers the value stored under RotationKind's key number on vertical layouts, and otherwise
    /// uses the value under TextKind's key number; either value must be a boxed int. The angle is
    /// wrapped into 0..359 and then snapped to a quarter turn.
    /// </summary>
    internal int ReadRotation()
    {
    	int rotation = 0;
    	Source.PeekPrevious();
    	float angle = 0f;

    	if (Source.GetValue(StringDecoder2.DecodeString(1579632178)) != null && IsVertical)
    		angle = (int)Source.GetValue(StringDecoder2.DecodeString(1579632178));
    	else if (Source.GetValue(StringDecoder2.DecodeString(1579632365)) != null)
    		angle = (int)Source.GetValue(StringDecoder2.DecodeString(1579632365));

    	if (angle != 0f)
    		rotation = (int)angle;

    	// Wrapping example: -100 becomes 260, and 725 becomes 5.
    	while (rotation < 0)
    		rotation += 360;

    	while (rotation >= 360)
    		rotation -= 360;

    	// Snapping ranges: 0..45 and 316..359 give 0, 46..135 give 90, 136..225 give 180, and
    	// 226..315 give 270. So 260 yields 270 and 50 yields 90.
    	if (rotation <= 45 || rotation > 315)
    		rotation = 0;
    	else if (rotation > 45 && rotation <= 135)
    		rotation = 90;
    	else if (rotation > 135 && rotation <= 225)
    		rotation = 180;
    	else
    		rotation = 270;

    	return rotation;
    }

    /// <summary>
    /// Returns whether index appears anywhere in CharacterIndices, found by linear search.
    /// </summary>
    public bool IsSmooth(int index)
    {
    	for (int i = 0; i < CharacterIndices.Length; i++)
    	{
    		if (index == CharacterIndices[i])
    		{
    			return true;
    		}
    	}

    	return false;
    }

    /// <summary>
    /// Merges the first count paths pairwise in rounds, appending each odd-indexed path to the one
    /// before it without connecting figures, until one remains, and then appends that one to path.
    /// The array is consumed: merged slots are overwritten and absorbed slots set to null. With
    /// count 0 nothing is added.
    /// </summary>
    public static void MergePaths(System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.Drawing2D.GraphicsPath[] paths, int count)
    {
    	while (count > 1)
    	{
    		int target = 0;
    		int next = 1;

    		while (next < count)
    		{
    			paths[next - 1].AddPath(paths[next], false);
    			paths[target++] = paths[next - 1];
    			paths[next] = null;
    			next += 2;
    		}

    		// With an odd count, the leftover last path is folded into the last merged entry
    		// before halving, so the integer division drops nothing. For count 5, paths 0+1 and
    		// 2+3 merge, path 4 joins the second pair, leaving 2 entries and then 1.
    		if ((count & 1) == 1)
    			paths[target - 1].AddPath(paths[count - 1], false);

    		count /= 2;
    	}

    	if (count == 1)
    		path.AddPath(paths[0], false);
    }

    /// <summary>
    /// Runs once, until Move clears isLoaded. Spacing applies only when the source's bool flag is
    /// set, and the three spacing values must then be stored as boxed floats, since an unboxing
    /// cast accepts no other type. Scaling follows spacing, and glyph transforms are scaled only
    /// when IsFlipped is false.
    /// </summary>
    internal void EnsureLoaded()
    {
    	if (isLoaded)
    	{
    		return;
    	}
    	Source.PeekPrevious();
    	bool hasSpacing = false;

    	if (Source.GetValue(StringDecoder2.DecodeString(1579631060)) != null)
    		hasSpacing = (bool)Source.GetValue(StringDecoder2.DecodeString(1579631060));

    	if (hasSpacing)
    	{
    		CachedExtent = ApplySpacing((float)Source.GetValue(StringDecoder2.DecodeString(1579631075)), (float)Source.GetValue(StringDecoder2.DecodeString(1579631089)), (float)Source.GetValue(StringDecoder2.DecodeString(1579631004)));
    		isShifted = false;
    	}

    	ApplyScale(!IsFlipped);
    	isLoaded = true;
    	isMeasured = false;
    }

    /// <summary>
    /// Works in two passes over origins 0..count, with origin 0 fixed. The first pass adds spacing
    /// + extra to every step along the layout axis, or extra alone when spacing is 0. The second
    /// spreads fill across runs of empty or hidden glyphs. The return value is the new origin span
    /// plus the part of CachedExtent that the span did not cover, grown by one more spacing +
    /// extra.
    /// </summary>
    internal System.Drawing.PointF ApplySpacing(float spacing, float extra, float fill)
    {
    	int count;
    	float stepX, stepY, x, y;
    	System.Drawing.PointF point;
    	System.Drawing.PointF[] positions;
    	bool noSpacing = true;
    	System.Drawing.PointF previous;
    	bool hasFill = false;
    	bool hasExtra = false;
    	float spacingValue = 0f;
    	float extraValue = 0f;

    	if (spacing != 0f)
    	{
    		spacingValue = spacing;
    		noSpacing = false;
    	}

    	if (extra != 0f)
    	{
    		extraValue = extra;
    		hasExtra = true;
    	}
    	if (fill != 0f)
    	{
    		hasFill = true;
    	}

    	if (Glyphs == null)
    	{
    		return default(System.Drawing.PointF);
    	}
    	count = Glyphs.GetLength();

    	stepX = 0f;
    	stepY = 0f;

    	positions = new System.Drawing.PointF[count + 1];
    	previous = Glyphs.GetGlyphOrigin(0);
    	Glyphs.GetCharacterIndex(0);

    	x = previous.X;
    	y = previous.Y;

    	float extentX = CachedExtent.X;
    	point = Glyphs.GetGlyphOrigin(count - 1);
    	// result starts as the part of CachedExtent not covered by the spread from origin 0 to
    	// origin count - 1, measured before any change.
    	float endX = extentX - (point.X - x);
    	float extentY = CachedExtent.Y;
    	point = Glyphs.GetGlyphOrigin(count - 1);

    	System.Drawing.PointF result = new System.Drawing.PointF(endX, extentY - (point.Y - y));

    	// Any exception in this block is caught and ignored. Origins already written stay as they
    	// are, and the extent below is still computed from the current origins.
    	try
    	{
    		if (count > 1)
    		{
    			// Example, horizontal: origins at X 0, 10 and 20 (count 2), with spacing 2 and
    			// extra 1, give steps of 13. Origins 1 and 2 therefore move to 13 and 26.
    			if (hasExtra || !noSpacing)
    			{
    				for (int k = 1; k <= count; k++)
    				{
    					System.Drawing.PointF current = Glyphs.GetGlyphOrigin(k);

    					if (k != count)
    						Glyphs.GetCharacterIndex(k);

    					stepX = current.X - previous.X;
    					stepY = current.Y - previous.Y;
    					if (noSpacing)
    					{
    						if (IsVertical)
    							stepY += extraValue;
    						else
    							stepX += extraValue;
    					}
    					else if (IsVertical)
    						stepY += spacingValue + extraValue;
    					else
    						stepX += spacingValue + extraValue;

    					x += stepX;
    					y += stepY;
    					positions[k] = new System.Drawing.PointF(x, y);
    					previous = current;
    				}

    				for (int i = 1; i <= count; i++)
    				{
    					Glyphs.SetGlyphOrigin(i, positions[i]);
    				}
    			}
    		}

    		// Continuing the example with CachedExtent.X 30: result.X starts at 30 - 10 = 20 and
    		// becomes 23 here. The return is the new span 13 plus 23, which is 36, or 30 plus 2 ×
    		// 3.
    		if (IsVertical)
    			result.Y = result.Y + spacingValue + extraValue;
    		else
    			result.X = result.X + spacingValue + extraValue;

    		stepX = 0f;
    		stepY = 0f;
    		previous = Glyphs.GetGlyphOrigin(0);
    		x = previous.X;
    		y = previous.Y;

    		// The fill pass reads the origins already moved by the spacing pass, so fill adds on
    		// top of spacing. Example: previous origin at X 0, glyph 1 empty, glyph 2 at X 10,
    		// fill 4. The run has span 1 and step 10/2 + 4/2 = 7, so origins 1 and 2 land at 7 and
    		// 14, and every later origin shifts by the full fill of 4.
    		if (count > 1 && hasFill)
    		{
    			for (int m = 1; m < count; m++)
    			{
    				System.Drawing.PointF current = Glyphs.GetGlyphOrigin(m);

    				stepX = current.X - previous.X;
    				stepY = current.Y - previous.Y;
    				bool hasEmpty = false;
    				int first = m;
    				int last = m;
    				PlacementInfo placement = Glyphs.GetGlyphBox(m);
    				// A box narrower than 0.01, or a hidden one, counts as empty. The run stops at
    				// the first non-empty glyph, which becomes last, or at glyph count - 1 even if
    				// that glyph is empty.
    				while (placement.GetBounds().Width < 0.01 || placement.IsHidden())
    				{
    					hasEmpty = true;
    					if (m == count - 1)
    						break;

    					m++;
    					last++;
    					current = Glyphs.GetGlyphOrigin(m);
    					placement = Glyphs.GetGlyphBox(m);
    				}
    				if (hasEmpty)
    				{
    					int span = last - first;
    					float startX = previous.X;
    					float startY = previous.Y;
    					stepX = (current.X - startX) / (span + 1);
    					stepY = (current.Y - startY) / (span + 1);
    					if (IsVertical)
    						stepY += fill / (span + 1);
    					else
    						stepX += fill / (span + 1);

    					for (int n = first; n <= last; n++)
    					{
    						x += stepX;
    						y += stepY;
    						positions[n] = new System.Drawing.PointF(x, y);
    					}
    				}
    				else
    				{
    					stepX = current.X - previous.X;
    					stepY = current.Y - previous.Y;
    					x += stepX;
    					y += stepY;
    					positions[m] = new System.Drawing.PointF(x, y);
    				}
    				previous = current;
    			}

    			// The trailing origin keeps its original distance from the last glyph origin, so
    			// it moves with the accumulated shift.
    			System.Drawing.PointF lastOrigin = Glyphs.GetGlyphOrigin(count);
    			x += lastOrigin.X - previous.X;
    			y += lastOrigin.Y - previous.Y;
    			positions[count] = new System.Drawing.PointF(x, y);
    			for (int j = 1; j <= count; j++)
    			{
    				Glyphs.SetGlyphOrigin(j, positions[j]);
    			}
    		}
    	}
    	catch (System.Exception)
    	{
    	}

    	point = Glyphs.GetGlyphOrigin(count - 1);
    	float lastX = point.X;
    	point = Glyphs.GetGlyphOrigin(0);
    	float width = lastX - point.X;
    	point = Glyphs.GetGlyphOrigin(count - 1);
    	float lastY = point.Y;
    	point = Glyphs.GetGlyphOrigin(0);
    	float height = lastY - point.Y;

    	return new System.Drawing.PointF(width + result.X, height + result.Y);
    }

    /// <summary>
    /// Scales each origin's distance from origin 0: with ScaleX 2 and origin 0 at (10, 5), an
    /// origin at (14, 5) moves to (18, 5). When applyTransforms is true, each glyph's transform is
    /// scaled too, or set to a plain scale matrix if the glyph has none. The trailing origin has no
    /// glyph and so no transform, and CachedExtent is scaled as well.
    /// </summary>
    internal void ApplyScale(bool applyTransforms)
    {
    	// A unit scale returns at once and leaves the origins, transforms and CachedExtent
    	// untouched.
    	if (ScaleX == 1f && ScaleY == 1f)
    		return;

    	System.Drawing.Drawing2D.Matrix scale = new System.Drawing.Drawing2D.Matrix();
    	scale.Scale(ScaleX, ScaleY);

    	if (Glyphs != null)
    	{
    		int length = Glyphs.GetLength();
    		float[] coordinates = Glyphs.GetGlyphCoordinates(0, length + 1, null);
    		float originX = coordinates[0];
    		float originY = coordinates[1];
    		System.Drawing.PointF point = default(System.Drawing.PointF);

    		for (int i = 0; i <= length; i++)
    		{
    			float offsetX = coordinates[2 * i] - originX;
    			float offsetY = coordinates[2 * i + 1] - originY;
    			point.X = originX + offsetX * ScaleX;
    			point.Y = originY + offsetY * ScaleY;

    			Glyphs.SetGlyphOrigin(i, point);
    			if (applyTransforms && i != length)
    			{
    				System.Drawing.Drawing2D.Matrix matrix = Glyphs.GetGlyphTransform(i);

    				if (matrix != null)
    				{
    					matrix.Scale(ScaleX, ScaleY);
    					Glyphs.SetGlyphTransform(i, matrix);
    				}
    				else
    				{
    					Glyphs.SetGlyphTransform(i, scale);
    				}
    			}
    		}

    		isShifted = false;
    		CachedExtent = new System.Drawing.PointF(CachedExtent.X * ScaleX, CachedExtent.Y * ScaleY);
    	}
    }

    /// <summary>
    /// Inflates the visual bounds on every side by the width and height of GetPath(1)'s bounds, so
    /// each dimension grows by twice those amounts. The temporary path is disposed afterwards.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.RectangleF GetClipBounds()
    {
    	if (Glyphs != null)
    	{
    		System.Drawing.RectangleF bounds = Glyphs.ComputeVisualBounds();
    		System.Drawing.Drawing2D.GraphicsPath path = GetPath(1);
    		System.Drawing.RectangleF pathBounds = path.GetBounds();
    		path.Dispose();
    		bounds.Inflate(pathBounds.Width, pathBounds.Height);

    		return bounds;
    	}

    	return default(System.Drawing.RectangleF);
    }

    /// <summary>
    /// With no Tracker this returns the extent, which triggers loading; otherwise it returns the
    /// stored AnchorPoint.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetAnchor()
    {
    	if (Tracker == null)
    	{
    		return GetExtent();
    	}

    	return AnchorPoint;
    }

    /// <summary>
    /// Returns the first glyph whose share of CharacterIndices contains index, or -1. Example:
    /// entries 5, 6, 6, 7 with two characters per glyph give 1 for index 7 and 0 for index 6.
    /// </summary>
    public int GetIndexAt(int index)
    {
    	int count = GetCount();
    	int position = 0;

    	for (int segment = 0; segment < count; segment++)
    	{
    		int length = CountBetween(segment, segment);

    		for (int i = 0; i < length; i++)
    		{
    			int value = CharacterIndices[position++];
    			if (index == value)
    			{
    				return segment;
    			}

    			// The search stops as soon as the last entry has been compared, so glyph counts
    			// that overrun CharacterIndices end it instead of reading past the array.
    			if (position >= CharacterIndices.Length)
    				return -1;
    		}
    	}

    	return -1;
    }

    /// <summary>
    /// Does the same walk from the end, so a character shared by several glyphs maps to the last of
    /// them. With entries 5, 6, 6, 7 and two characters per glyph, index 6 gives 1 here but 0 from
    /// GetIndexAt.
    /// </summary>
    public int FindLastSegmentForIndex(int index)
    {
    	int count = GetCount();
    	int position = CharacterIndices.Length - 1;

    	for (int segment = count - 1; segment >= 0; segment--)
    	{
    		int length = CountBetween(segment, segment);

    		for (int i = 0; i < length; i++)
    		{
    			int value = CharacterIndices[position--];
    			if (index == value)
    			{
    				return segment;
    			}
    			if (position < 0)
    			{
    				return -1;
    			}
    		}
    	}

    	return -1;
    }
}
