/*
 * Represents an absolute SVG elliptical-arc path segment: the endpoint x,y, radii r1 and r2, an
 * x-axis rotation angle and the two flags that pick one of four possible arcs. Each setter throws
 * through ErrorHelper when chuu() is true. Otherwise it hands the field by reference to
 * BrushBase4.AnimationUtil.fjtt, with a per-property name, instead of assigning it directly.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGPathSegArcAbs")]
[Priority((PriorityLevel)3)]
internal sealed class SvgArcAbsSegment : PathPoint
{
	private float x;

	private float y;

	private float r1;

	private float r2;

	private float angle;

	private bool largeArcFlag;

	private bool sweepFlag;

	[DomName("x")]
	public float X
	{
		get
		{
			return x;
		}
		set
		{
			// The check runs before any write, so a rejected set leaves the field untouched.
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref x, value, StringTable5.Lookup(-844883963));
		}
	}

	[DomName("y")]
	public float Y
	{
		get
		{
			return y;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref y, value, StringTable5.Lookup(-844883955));
		}
	}

	[DomName("r1")]
	public float R1
	{
		get
		{
			return r1;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref r1, value, StringTable5.Lookup(-844916221));
		}
	}

	[DomName("r2")]
	public float R2
	{
		get
		{
			return r2;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref r2, value, StringTable5.Lookup(-844916214));
		}
	}

	[DomName("angle")]
	public float Angle
	{
		get
		{
			return angle;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref angle, value, StringTable5.Lookup(-844952768));
		}
	}

	[DomName("largeArcFlag")]
	public bool LargeArcFlag
	{
		get
		{
			return largeArcFlag;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref largeArcFlag, value, StringTable5.Lookup(-844916207));
		}
	}

	[DomName("sweepFlag")]
	public bool SweepFlag
	{
		get
		{
			return sweepFlag;
		}
		set
		{
			if (chuu())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.fjtt(this, ref sweepFlag, value, StringTable5.Lookup(-844916178));
		}
	}

	internal SvgArcAbsSegment(float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag)
		: base(10, StringTable5.Lookup(-844735328))
	{
		// Type code 10 passed to the base matches the SVG DOM arc-absolute constant. The
		// constructor writes the fields directly, skipping the setter check and fjtt.
		this.x = x;
		this.y = y;
		this.r1 = r1;
		this.r2 = r2;
		this.angle = angle;
		this.largeArcFlag = largeArcFlag;
		this.sweepFlag = sweepFlag;
	}

	internal override object Clone()
	{
		// Copies all seven values through the constructor, so cloning works even when chuu() would
		// block the setters.
		return new SvgArcAbsSegment(x, y, R1, r2, angle, largeArcFlag, sweepFlag);
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal override SvgArcAbsSegment AsPathSegCurvetoQuadraticSmoothRel()
	{
		return this;
	}
}
