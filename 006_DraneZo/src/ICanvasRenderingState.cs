/*
 * Script-visible line and text state of a canvas context: width, caps, joins, miter limit,
 * dashing, and font and alignment settings.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[ElementMarker]
[bdb]
[Config(ElementFlags.Html)]
internal interface ICanvasRenderingState
{
	[DomName("lineWidth")]
	double LineWidth { get; set; }

	[DomName("lineCap")]
	string LineCap { get; set; }

	[DomName("lineJoin")]
	string LineJoin { get; set; }

	[DomName("miterLimit")]
	double MiterLimit { get; set; }

	/// <summary>
	/// Dash segments are passed in and read back as double arrays through a method pair rather than
	/// a property.
	/// </summary>
	[DomName("setLineDash")]
	void SetLineDash(double[] segments);

	[DomName("getLineDash")]
	double[] GetLineDash();

	[DomName("lineDashOffset")]
	double LineDashOffset { get; set; }

	[DomName("font")]
	string Font { get; set; }

	[DomName("textAlign")]
	string TextAlign { get; set; }

	[DomName("textBaseline")]
	string TextBaseline { get; set; }
}
