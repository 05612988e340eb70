/*
 * Holds the drawing attributes of one shape. These are a bit-flag word tested by the Is/Has
 * methods, fill and stroke color sets merged by union, optional clip-path and outline geometry,
 * segment and hole lists created on first add, and many plain numeric settings. One constructor
 * copies most state from another instance; the other starts from a flag word and takes only the
 * font style and invisibility from a template. SetMode keeps the prior mode for GetPreviousMode,
 * and ToString assembles a labelled summary.
 */
using System;
using System.Collections.Generic;

internal sealed class ShapeStyle4
{
	/// <summary>
	/// Copies fields one by one, giving the segment and hole lists new list objects while sharing
	/// the geometry, transform, line style and font style references. Mode, previous mode, padding,
	/// margin, shadow values, blend mode and OriginX/OriginY are not copied and keep their
	/// defaults.
	/// </summary>
	public ShapeStyle4(ShapeStyle4 other)
	{
		this.flags = other.flags;
		this.opacity = other.opacity;
		this.paint = other.paint;
		this.SetLineKind(other.GetLineKind());
		this.clipPath = other.clipPath;
		this.outline = other.outline;
		this.lineStyle = other.lineStyle;
		this.angle = other.angle;
		this.miterLimit = other.miterLimit;
		this.scale = other.scale;
		this.transform = other.transform;
		this.startIndex = other.startIndex;
		this.endIndex = other.endIndex;
		this.CopySegments(other);
		this.fillColor = other.fillColor;
		this.strokeColor = other.strokeColor;
		this.compositeMode = other.compositeMode;
		this.fontStyle = other.fontStyle;
	}

	/// <summary>
	/// Uses attr as the whole flag word, and propsToCopy may be null. For example, attr 2 with an
	/// invisible template gives flags 2 | 512 = 514.
	/// </summary>
	public ShapeStyle4(int attr, ShapeStyle4 propsToCopy)
	{
		this.flags = attr;
		this.opacity = 0;
		if (propsToCopy != null)
		{
			this.fontStyle = propsToCopy.fontStyle;
			if (propsToCopy.IsInvisible())
			{
				this.SetFlag(512);
			}
		}
		this.lineKind = IntVector3.Zero;
		this.clipPath = null;
		this.outline = null;
	}

	/// <summary>
	/// Each non-null list in other is copied into a new list holding the same items, so later adds
	/// on one instance don't show in the other. A null list in other leaves this instance's list
	/// unchanged.
	/// </summary>
	public void CopySegments(ShapeStyle4 other)
	{
		if (other.segments != null)
		{
			this.segments = new List<EditItem>(other.segments);
		}
		if (other.holes != null)
		{
			this.holes = new List<EditItem>(other.holes);
		}
	}

	public void SetFlag(int attr)
	{
		this.SetFlag(attr, true);
	}

	/// <summary>
	/// Sets or clears the given bits without touching the others. For example, with flags 2,
	/// SetFlag(32) gives 34, and then SetFlag(2, false) gives 32.
	/// </summary>
	public void SetFlag(int attr, bool val)
	{
		if (val)
		{
			this.flags |= attr;
			return;
		}
		this.flags &= ~attr;
	}

	public void ClearFlag(int attr)
	{
		this.SetFlag(attr, false);
	}

	public bool IsInvisible()
	{
		return (this.flags & 512) != 0;
	}

	public bool IsStroked()
	{
		return (this.flags & 2) != 0;
	}

	public bool HasClipPath()
	{
		// Reports a clip path only when bit 2, the bit IsStroked tests, is also set; a stored path
		// alone returns false.
		if ((this.flags & 2) == 0)
		{
			return false;
		}
		return this.clipPath != null;
	}

	public bool IsFilled()
	{
		return (this.flags & 32) != 0;
	}

	public bool IsSmooth()
	{
		return (this.flags & 128) != 0;
	}

	public bool IsDashed()
	{
		return (this.flags & 16) != 0;
	}

	public ColorFlags2 GetFillColor()
	{
		return this.fillColor;
	}

	public ColorFlags2 GetStrokeColor()
	{
		return this.strokeColor;
	}

	public void ResetFillColor()
	{
		this.fillColor = ColorFlags2.None;
	}

	public void ResetStrokeColor()
	{
		this.strokeColor = ColorFlags2.None;
	}

	public void ResetColors()
	{
		this.ResetStrokeColor();
		this.ResetFillColor();
	}

	public void AddFillColor(ColorFlags2 side)
	{
		// Merges rather than replaces, so colors accumulate until ResetFillColor or ResetColors
		// sets the value back to None.
		this.fillColor = this.fillColor.Union(side);
	}

	public void AddStrokeColor(ColorFlags2 side)
	{
		this.strokeColor = this.strokeColor.Union(side);
	}

	public bool HasFillColor()
	{
		return !this.GetFillColor().IsEmpty();
	}

	public bool HasStrokeColor()
	{
		return !this.GetStrokeColor().IsEmpty();
	}

	public void SetClipPath(PathGeometry x)
	{
		this.clipPath = x;
	}

	public PathGeometry GetClipPath()
	{
		return this.clipPath;
	}

	public bool IsAnchored()
	{
		return (this.flags & 256) != 0;
	}

	public void SetOutline(PathGeometry x)
	{
		this.outline = x;
	}

	public PathGeometry GetOutline()
	{
		return this.outline;
	}

	public void AddSegment(EditItem url)
	{
		if (this.segments == null)
		{
			this.segments = new List<EditItem>();
		}
		this.segments.Add(url);
	}

	/// <summary>
	/// Returns null, not an empty list, until the first AddSegment. Callers get the live list, so
	/// changes to it affect this style.
	/// </summary>
	public List<EditItem> GetSegments()
	{
		if (this.segments == null)
		{
			return null;
		}
		return this.segments;
	}

	public void ClearSegments()
	{
		// Drops the segments and holes together.
		this.holes = null;
		this.segments = null;
	}

	public void AddHole(EditItem href)
	{
		if (this.holes == null)
		{
			this.holes = new List<EditItem>();
		}
		this.holes.Add(href);
	}

	public List<EditItem> GetHoles()
	{
		if (this.holes == null)
		{
			return null;
		}
		return this.holes;
	}

	public void SetLineKind(IntVector3 value)
	{
		this.lineKind = value;
	}

	public IntVector3 GetLineKind()
	{
		return this.lineKind;
	}

	public void SetOpacity(int value)
	{
		this.opacity = value;
	}

	public int GetOpacity()
	{
		return this.opacity;
	}

	public void SetLineStyle(IndexCursor value)
	{
		this.lineStyle = value;
	}

	public IndexCursor GetLineStyle()
	{
		return this.lineStyle;
	}

	public bool IsShadowed()
	{
		return (this.flags & 64) != 0;
	}

	public void SetAngle(int value)
	{
		this.angle = value;
	}

	public int GetAngle()
	{
		return this.angle;
	}

	public void SetMiterLimit(double value)
	{
		this.miterLimit = value;
	}

	public double GetMiterLimit()
	{
		return this.miterLimit;
	}

	public void SetScale(double value)
	{
		this.scale = value;
	}

	public double GetScale()
	{
		return this.scale;
	}

	public void SetTransform(ChildElement3 value)
	{
		this.transform = value;
	}

	public ChildElement3 GetTransform()
	{
		return this.transform;
	}

	public void Simplify()
	{
		// Replaces the transform with its simplified result; with no transform, nothing happens.
		if (this.transform != null)
		{
			this.transform = this.transform.Simplify();
		}
	}

	public int GetStartIndex()
	{
		return this.startIndex;
	}

	public void SetStartIndex(int value)
	{
		this.startIndex = value;
	}

	public int GetEndIndex()
	{
		return this.endIndex;
	}

	public void SetEndIndex(int value)
	{
		this.endIndex = value;
	}

	public int GetMode()
	{
		return this.mode;
	}

	public int GetPreviousMode()
	{
		// While previousMode is still 0, as it is before the second SetMode call, this returns 95
		// instead.
		if (this.previousMode == 0)
		{
			return 95;
		}
		return this.previousMode;
	}

	public void SetMode(int value)
	{
		// Only the three PropertyId values listed are accepted. Any other int throws
		// ArgumentException with the value appended to the message, and both modes stay unchanged.
		// On success the old mode moves to previousMode, so SetMode(a) then SetMode(b) leaves mode
		// b and previous mode a.
		PropertyId id = (PropertyId)value;
		if (id != PropertyId.NOT_SET && id != PropertyId.FO_BOOKMARK_TREE && id != PropertyId.PR_FLOAT)
		{
			throw new ArgumentException(StringTable5.Lookup(-843827533) + value);
		}
		this.previousMode = this.mode;
		this.mode = value;
	}

	public EdgeKind GetPaint()
	{
		return this.paint;
	}

	public void SetPaint(EdgeKind direction)
	{
		this.paint = direction;
	}

	public int GetPadding()
	{
		return this.padding;
	}

	public void SetPadding(int value)
	{
		this.padding = value;
	}

	public int GetMargin()
	{
		return this.margin;
	}

	public void SetMargin(int value)
	{
		this.margin = value;
	}

	public int GetShadowOffset()
	{
		return this.shadowOffset;
	}

	public void SetShadowOffset(int value)
	{
		this.shadowOffset = value;
	}

	public int GetShadowBlur()
	{
		return this.shadowBlur;
	}

	public void SetShadowBlur(int value)
	{
		this.shadowBlur = value;
	}

	public override string ToString()
	{
		// Alternates 17 label strings from StringTable5 with 16 values, and null references print
		// a fixed placeholder text. Shadow offset and blur are not printed as numbers; each adds a
		// fixed text only when it differs from 9.
		object[] array = new object[33];
		array[0] = StringTable5.Lookup(-843827346);
		array[1] = ((this.GetLineKind() == null) ? StringTable5.Lookup(-844753787) : this.GetLineKind().ToString());
		array[2] = StringTable5.Lookup(-843827435);
		array[3] = ((this.GetOutline() == null) ? StringTable5.Lookup(-844753787) : this.GetOutline().ToString());
		array[4] = StringTable5.Lookup(-843827412);
		array[5] = ((this.GetClipPath() == null) ? StringTable5.Lookup(-844753787) : this.GetClipPath().ToString());
		array[6] = StringTable5.Lookup(-843827260);
		array[7] = this.GetOpacity();
		array[8] = StringTable5.Lookup(-843827236);
		array[9] = this.GetMiterLimit();
		array[10] = StringTable5.Lookup(-843827211);
		array[11] = this.GetScale();
		array[12] = StringTable5.Lookup(-843827328);
		array[13] = this.IsAnchored();
		array[14] = StringTable5.Lookup(-843827296);
		array[15] = this.IsDashed();
		array[16] = StringTable5.Lookup(-843829184);
		array[17] = this.IsFilled();
		array[18] = StringTable5.Lookup(-843829160);
		array[19] = this.HasClipPath();
		array[20] = StringTable5.Lookup(-843829122);
		array[21] = this.IsSmooth();
		array[22] = StringTable5.Lookup(-843829225);
		array[23] = this.IsShadowed();
		array[24] = StringTable5.Lookup(-843829201);
		array[25] = this.GetFillColor();
		array[26] = StringTable5.Lookup(-843829041);
		array[27] = this.GetStrokeColor();
		array[28] = StringTable5.Lookup(-843829021);
		array[29] = ((this.shadowOffset != 9) ? StringTable5.Lookup(-844724821) : string.Empty);
		array[30] = StringTable5.Lookup(-845037907);
		array[31] = ((this.shadowBlur != 9) ? StringTable5.Lookup(-844700177) : string.Empty);
		array[32] = StringTable5.Lookup(-844753667);
		return string.Concat(array);
	}

	public int GetCompositeMode()
	{
		return this.compositeMode;
	}

	public void SetCompositeMode(int value)
	{
		this.compositeMode = value;
	}

	public IntVector3 GetBlendMode()
	{
		return this.blendMode;
	}

	public void SetBlendMode(IntVector3 value)
	{
		this.blendMode = value;
	}

	internal FontStyleInfo GetFontStyle()
	{
		return this.fontStyle;
	}

	internal void SetFontStyle(FontStyleInfo value)
	{
		this.fontStyle = value;
	}

	/// <summary>
	/// Bit word read by the Is/Has methods: 2 stroked, 16 dashed, 32 filled, 64 shadowed, 128
	/// smooth, 256 anchored and 512 invisible.
	/// </summary>
	private int flags;

	private IntVector3 lineKind;

	/// <summary>
	/// Neither constructor sets OriginX or OriginY, so both start at 0 even in a copy.
	/// </summary>
	internal int OriginX;

	internal int OriginY;

	private int previousMode;

	private int mode;

	private int opacity;

	/// <summary>
	/// Initializers such as this one, angle 135 and the None colors apply under both constructors;
	/// the copy constructor then overwrites them with the source's values.
	/// </summary>
	private EdgeKind paint = EdgeKind.Horizontal;

	private PathGeometry outline;

	private PathGeometry clipPath;

	private List<EditItem> segments;

	private List<EditItem> holes;

	private IndexCursor lineStyle;

	private int angle = 135;

	private double scale;

	private double miterLimit;

	private ChildElement3 transform;

	private int padding;

	private int margin;

	private int startIndex;

	private int endIndex;

	private int shadowOffset;

	private int shadowBlur;

	private ColorFlags2 fillColor = ColorFlags2.None;

	private ColorFlags2 strokeColor = ColorFlags2.None;

	private int compositeMode;

	private IntVector3 blendMode = IntVector3.Zero;

	private FontStyleInfo fontStyle;
}
