/*
 * A path segment holding a relative x, y endpoint, created with type code 19. Its setters refuse
 * changes on read-only segments, and otherwise assign through the animation helper together with a
 * property name. Clone copies the current coordinates into a fresh segment.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGPathSegCurvetoQuadraticSmoothRel")]
[Priority(PriorityLevel.Normal)]
internal sealed class QuadraticSmoothRelSegment : PathPoint
{
	private float x;

	private float y;

	internal QuadraticSmoothRelSegment(float x, float y)
		: base(19, StringTable5.Lookup(-844727583))
	{
		this.x = x;
		this.y = y;
	}

	[DomName("x")]
	public float X
	{
		get
		{
			return x;
		}
		set
		{
			// Read-only segments raise error code 7 before the field is touched.
			if (IsReadOnly())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			BrushBase4.AnimationUtil.SetValue(this, ref x, value, StringTable5.Lookup(-844883963));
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
			if (IsReadOnly())
			{
				ErrorHelper.ThrowErrorCode7();
			}
			// Same path as the X setter, using this field and its own name string.
			BrushBase4.AnimationUtil.SetValue(this, ref y, value, StringTable5.Lookup(-844883955));
		}
	}

	internal override object Clone()
	{
		return new QuadraticSmoothRelSegment(x, y);
	}

	[DebuggerStepThrough]
	internal override QuadraticSmoothRelSegment AsPathSegCurvetoQuadraticRel()
	{
		// The segment is already of this type, so it returns itself without conversion.
		return this;
	}
}
