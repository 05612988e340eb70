/*
 * Stores line formatting for one shape: colors, dash and line style, caps, joins, weight,
 * arrowhead settings at each end, and fill type, each behind a plain getter and setter. The glow
 * format and the extra format collection are created on first request and kept afterwards.
 * IsVisible is the one accessor with logic, because it can override the stored flag.
 */
using Aspose.Cells.Drawing;
using System.Drawing;

internal sealed class LineEndSettings
{
	[FieldFlag]
	private ShapeObject shape;

	private bool visible;

	private CompoundLineStyle shadow;

	/// <summary>
	/// Defaults are a black fore color, a white back color, opacity (DashStyle2)6 and
	/// FillType.None, each kept until a setter replaces it.
	/// </summary>
	private Color foreColor = Color.Black;

	private Color backColor = Color.White;

	private DashStyle2 opacity = (DashStyle2)6;

	private coh dashStyle;

	private MsoLineStyle lineStyle;

	private LineCapType capType;

	private LineJoinType joinType;

	private float lineWeight;

	private ArrowKind beginArrowHead;

	private ArrowLengthSize beginArrowSize;

	private ArrowHeightKind beginArrowLength;

	private ArrowKind endArrowHead;

	private ArrowLengthSize endArrowSize;

	private ArrowHeightKind endArrowLength;

	private FillType fillType = FillType.None;

	internal bool IsLocked;

	private AngleSetting glowFormat;

	internal EntryCollection3 ExtraFormat;

	internal LineEndSettings(ShapeObject shape)
	{
		this.shape = shape;
	}

	public bool IsVisible()
	{
		// An empty fore color together with dash style zero reports visible whatever SetVisible
		// stored; any other combination returns the stored flag.
		if (ColorHelper2.IsEmptyColor(foreColor) && (int)GetDashStyle() == 0)
		{
			return true;
		}
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public CompoundLineStyle GetShadow()
	{
		return shadow;
	}

	public void SetShadow(CompoundLineStyle value)
	{
		shadow = value;
	}

	public Color GetForeColor()
	{
		return foreColor;
	}

	public void SetForeColor(Color value)
	{
		foreColor = value;
	}

	public Color GetBackColor()
	{
		return backColor;
	}

	public void SetBackColor(Color value)
	{
		backColor = value;
	}

	public DashStyle2 GetOpacity()
	{
		return opacity;
	}

	public void SetOpacity(DashStyle2 value)
	{
		opacity = value;
	}

	public coh GetDashStyle()
	{
		return dashStyle;
	}

	public void SetDashStyle(coh value)
	{
		dashStyle = value;
	}

	public MsoLineStyle GetLineStyle()
	{
		return lineStyle;
	}

	public void SetLineStyle(MsoLineStyle value)
	{
		lineStyle = value;
	}

	public LineCapType GetCapType()
	{
		return capType;
	}

	public void SetCapType(LineCapType value)
	{
		capType = value;
	}

	public LineJoinType GetJoinType()
	{
		return joinType;
	}

	public void SetJoinType(LineJoinType value)
	{
		joinType = value;
	}

	public float GetLineWeight()
	{
		return lineWeight;
	}

	public void SetLineWeight(float value)
	{
		lineWeight = value;
	}

	public ArrowKind GetBeginArrowHead()
	{
		return beginArrowHead;
	}

	public void SetBeginArrowHead(ArrowKind value)
	{
		beginArrowHead = value;
	}

	public ArrowLengthSize GetBeginArrowSize()
	{
		return beginArrowSize;
	}

	public void SetBeginArrowSize(ArrowLengthSize value)
	{
		beginArrowSize = value;
	}

	public ArrowHeightKind GetBeginArrowLength()
	{
		return beginArrowLength;
	}

	public void SetBeginArrowLength(ArrowHeightKind value)
	{
		beginArrowLength = value;
	}

	public ArrowKind GetEndArrowHead()
	{
		return endArrowHead;
	}

	public void SetEndArrowHead(ArrowKind value)
	{
		endArrowHead = value;
	}

	public ArrowLengthSize GetEndArrowSize()
	{
		return endArrowSize;
	}

	public void SetEndArrowSize(ArrowLengthSize value)
	{
		endArrowSize = value;
	}

	public ArrowHeightKind GetEndArrowLength()
	{
		return endArrowLength;
	}

	public void SetEndArrowLength(ArrowHeightKind value)
	{
		endArrowLength = value;
	}

	internal AngleSetting GetGlowFormat()
	{
		// Created on the first call and then reused, so callers can change the returned object in
		// place.
		if (glowFormat == null)
		{
			glowFormat = new AngleSetting();
		}
		return glowFormat;
	}

	internal FillType GetFillType()
	{
		return fillType;
	}

	internal void SetFillType(FillType value)
	{
		fillType = value;
	}

	internal EntryCollection3 GetExtraFormat()
	{
		// Same lazy pattern; the public ExtraFormat field stays null until this runs, so code that
		// reads the field directly must handle null.
		if (ExtraFormat == null)
		{
			ExtraFormat = new EntryCollection3();
		}
		return ExtraFormat;
	}
}
