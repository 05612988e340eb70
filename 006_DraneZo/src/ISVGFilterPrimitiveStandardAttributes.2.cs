/*
 * Script-facing SVG filter primitive attributes: read-only x, y, width and height as
 * AttributeValue, plus the result name as SvgString; the C# member names carry a 2 suffix.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[ElementMarker]
[DomName("SVGFilterPrimitiveStandardAttributes")]
[Config(ElementFlags.Html | ElementFlags.Svg)]
internal interface ISVGFilterPrimitiveStandardAttributes
{
	[DomName("x")]
	AttributeValue X2 { get; }

	[DomName("y")]
	AttributeValue Y2 { get; }

	[DomName("width")]
	AttributeValue Width2 { get; }

	[DomName("height")]
	AttributeValue Height2 { get; }

	[DomName("result")]
	SvgString Result2 { get; }
}
