/// <summary>
/// Relative horizontal line-to path segment holding one X value; the setter refuses changes while
/// the segment is shared, and CreateInstance makes a new segment with the same X.
/// </summary>
[TagAttribute("SVGPathSegLinetoHorizontalRel")]
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[ScopeAttribute(ElementKind.PathSegLinetoHorizontalRel)]
internal sealed class SvgPathSegLinetoHorizontalRel : PathSeg
{
	private float x;

	[TagAttribute("x")]
	public float X
	{
		get
		{
			return x;
		}
		set
		{
			// The shared check runs before SetProperty, so a rejected write leaves x unchanged.
			if (IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty(this, ref x, value, StringDecoder2.GetString(1580565930));
		}
	}

	internal SvgPathSegLinetoHorizontalRel(float value)
		: base(13, StringDecoder2.GetString(1580719636))
	{
		x = value;
	}

	internal override object CreateInstance()
	{
		return new SvgPathSegLinetoHorizontalRel(x);
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal override SvgPathSegLinetoHorizontalRel AsCurveToQuadraticAbs()
	{
		return this;
	}
}
