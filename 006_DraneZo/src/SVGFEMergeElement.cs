/// <summary>Represents the fe Merge element</summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("SVGFEMergeElement")]
[Config((ElementFlags)3)]
internal sealed class SVGFEMergeElement: ElementNode3, ISVGFilterPrimitiveStandardAttributes
{
private readonly AttributeNode xAttribute;
private readonly AttributeNode yAttribute;
private readonly AttributeNode widthAttribute;
private readonly AttributeNode heightAttribute;
private readonly SvgStringAttribute resultAttribute;
/// <summary>
/// All five attribute objects are bound to this element here and fields are readonly, so the
/// getters never see null.
/// </summary>
internal SVGFEMergeElement(ElementHost a, ElementInfo b): base(a, b)
{
// x and y are built with the same second argument, as are width and height, so each pair shares
// it.
xAttribute = new AttributeNode(this, StringTable2.GetString2(2122293848), StringTable2.GetString2(2122253460));
yAttribute = new AttributeNode(this, StringTable2.GetString2(2122293837), StringTable2.GetString2(2122253460));
widthAttribute = new AttributeNode(this, StringTable2.GetString2(2122288559), StringTable2.GetString2(2122311802));
heightAttribute = new AttributeNode(this, StringTable2.GetString2(2122288127), StringTable2.GetString2(2122311802));
// The result attribute is a string attribute and takes no second argument, unlike the four
// geometry attributes.
resultAttribute = new SvgStringAttribute(this, StringTable2.GetString2(2122043268));
}
/// <summary>Gets the x-axis coordinate of the filter primitive subregion</summary>
public AttributeValue RegionX
{
get
{
return xAttribute.__n4c1912e5b7ede2c4b735fc37();
}
}
/// <summary>Gets the y-axis coordinate of the filter primitive subregion</summary>
public AttributeValue RegionY
{
get
{
return yAttribute.__n4c1912e5b7ede2c4b735fc37();
}
}
/// <summary>Gets the width of the filter primitive subregion</summary>
public AttributeValue Width
{
get
{
return widthAttribute.__n4c1912e5b7ede2c4b735fc37();
}
}
/// <summary>Gets the height of the filter primitive subregion</summary>
public AttributeValue Height
{
get
{
return heightAttribute.__n4c1912e5b7ede2c4b735fc37();
}
}
/// <summary>Gets assigned name for this filter primitive</summary>
public SvgString Result
{
get
{
return resultAttribute.__n4c1912e5b7ede2c4b735fc37();
}
}
}
