/*
 * Line and text drawing state for script under camelCase binding names that match the HTML canvas
 * 2D context, so lineWidth, font and the rest read and write through these members; the dash
 * pattern goes through a setLineDash and getLineDash method pair, while its offset is a property.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Basic)]
[Element]
[Dispatch]
[ComVisible(true)]
internal interface ICanvasContext2D
{
	[BindingName("lineWidth")]
	double LineWidth
	{
		get;
		set;
	}

	[BindingName("lineCap")]
	string LineCap
	{
		get;
		set;
	}

	[BindingName("lineJoin")]
	string LineJoin
	{
		get;
		set;
	}

	[BindingName("miterLimit")]
	double MiterLimit
	{
		get;
		set;
	}

	[BindingName("setLineDash")]
	void SetLineDash(double[] segments);

	[BindingName("getLineDash")]
	double[] GetLineDash();

	[BindingName("lineDashOffset")]
	double LineDashOffset
	{
		get;
		set;
	}

	[BindingName("font")]
	string Font
	{
		get;
		set;
	}

	[BindingName("textAlign")]
	string TextAlign
	{
		get;
		set;
	}

	[BindingName("textBaseline")]
	string TextBaseline
	{
		get;
		set;
	}
}
