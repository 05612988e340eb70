/*
 * Represents a relative horizontal line-to SVG path segment that holds only the x offset, behind a
 * guarded setter like the arc segment's.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGPathSegLinetoHorizontalRel")]
[Priority((PriorityLevel)3)]
internal sealed class SvgHorizontalLineRelSegment : PathPoint
{
	private float x;

	[DomName("x")]
	public float X
	{
		get
		{
			return x;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref x, value, StringTable5.Lookup(-844883963));
		}
	}

	internal SvgHorizontalLineRelSegment(float x)
		: base(13, StringTable5.Lookup(-844726521))
	{
		// Type code 13 matches the SVG DOM constant for this segment, and the field is set
		// directly, bypassing the setter check.
		this.x = x;
	}

	internal override object Clone()
	{
		return new SvgHorizontalLineRelSegment(X);
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal override SvgHorizontalLineRelSegment AsPathSegCurvetoQuadraticAbs()
	{
		return this;
	}
}
