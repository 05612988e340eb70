/// <summary>
/// Circle element exposing cx, cy and r as LengthBinder properties. Each getter creates its
/// AnimatedLength on the first read, passing this element, two decoded strings and the Length
/// attribute kind, and caches it in its field. Every read after that returns GetTypedValue from the
/// cached object. The second decoded string is the same for all three properties, and only R passes
/// an extra true argument.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGCircleElement")]
[Scope(ElementKind.Shape)]
internal sealed class SvgCircleElement : SvgPathElement2
{
	AnimatedLength _cx;
	AnimatedLength _cy;
	AnimatedLength _r;

	[Tag("cx")]
	public LengthBinder Cx
	{
		get
		{
			if (_cx == null)
				_cx =
					new AnimatedLength(
					   this,
					   StringDecoder2.GetString(1580377695),
					   StringDecoder2.GetString(1580706923),
					   AttributeKind.Length);
			return _cx.GetTypedValue();
		}
	}

	[Tag("cy")]
	public LengthBinder Cy
	{
		get
		{
			if (_cy == null)
				_cy =
					new AnimatedLength(
					   this,
					   StringDecoder2.GetString(1580630770),
					   StringDecoder2.GetString(1580706923),
					   AttributeKind.Length);
			return _cy.GetTypedValue();
		}
	}

	[Tag("r")]
	public LengthBinder R
	{
		get
		{
			if (_r == null)
				_r =
					new AnimatedLength(
					   this,
					   StringDecoder2.GetString(1580717644),
					   StringDecoder2.GetString(1580706923),
					   true,
					   AttributeKind.Length);
			return _r.GetTypedValue();
		}
	}
}
