/*
 * Script-visible filter primitive attributes, all read-only: x, y, width and height as dynamic
 * values, and the result name as a string value.
 */
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[SvgElement("SVGFilterPrimitiveStandardAttributes")]
[ElementKind((ApiLevel)3)]
internal interface ISvgFilterPrimitive
{
[SvgElement("x")]
DynamicValue X2 {
get;
}

[SvgElement("y")]
DynamicValue Y2 {
get;
}

[SvgElement("width")]
DynamicValue Width3 {
get;
}

[SvgElement("height")]
DynamicValue Height3 {
get;
}

[SvgElement("result")]
StringValue Result2 {
get;
}

}
