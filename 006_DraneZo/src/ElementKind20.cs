/*
 * Scriptable offset filter primitive. It holds x, y, width and height region lengths, result and
 * in1 string attributes, and dx and dy lengths. The constructor binds each one to this element by
 * a looked-up attribute name. Every property returns the wrapper's animated value rather than the
 * raw attribute text.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGFEOffsetElement")]
[Priority(PriorityLevel.High)]
internal sealed class ElementKind20 : SvgElement, ISvgPrimitiveAttributes
{
private readonly AnimatedLength2 x;
private readonly AnimatedLength2 y;
private readonly AnimatedLength2 width;
private readonly AnimatedLength2 height;
private readonly AttributeValue3 result;
private readonly AttributeValue3 in1;
private readonly LengthAttribute dx;
private readonly LengthAttribute dy;

internal ElementKind20(ElementContext2 context, DocumentContext document) : base(context, document) {
// x and y share the same second lookup key, and width and height share another, so each pair is
// created with identical settings apart from the attribute name.
x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
in1 = new AttributeValue3(this, StringTable5.Lookup(-844740166));
// dx and dy use a separate attribute wrapper type from the region lengths, so their properties
// return AnimatedLength3 rather than LengthValue4.
dx = new LengthAttribute(this, StringTable5.Lookup(-844993995));
dy = new LengthAttribute(this, StringTable5.Lookup(-844993988));
}

public LengthValue4 X
{
get
{
return x.GetAnimatedValue();
}
}

public LengthValue4 Y
{
get
{
return y.GetAnimatedValue();
}
}

public LengthValue4 Width
{
get
{
return width.GetAnimatedValue();
}
}

public LengthValue4 Height
{
get
{
return height.GetAnimatedValue();
}
}

public AnimatedString Result
{
get
{
return result.GetAnimatedValue();
}
}

[DomName("in1")]
public AnimatedString In1
{
get
{
return in1.GetAnimatedValue();
}
}

[DomName("dx")]
public AnimatedLength3 Dx
{
get
{
return dx.GetAnimatedValue();
}
}

[DomName("dy")]
public AnimatedLength3 Dy
{
get
{
return dy.GetAnimatedValue();
}
}
}
