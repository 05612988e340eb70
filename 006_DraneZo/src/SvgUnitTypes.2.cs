using System.Text.Json;
using System.Runtime.InteropServices;

/// <summary>
/// Numeric values 0 to 2 mirror the SVG DOM unit-type constants, so they must not be renumbered.
/// </summary>
[ComVisible(true)]
[ScriptType]
[XmlInterop("SVGUnitTypes")]
[InteropLevel(InteropLevelKind.Full)]
internal enum SvgUnitTypes
{
	/// <summary>
	/// Unknown unit type.
	/// </summary>
	[XmlInterop("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN = 0,
	/// <summary>
	/// The value is expressed in the userSpaceOnUse coordinate system.
	/// </summary>
	[XmlInterop("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE = 1,

	/// <summary>
	/// The value is expressed in the objectBoundingBox coordinate system.
	/// </summary>
	[XmlInterop("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
