/*
 * Horizontal alignments left, center, right, inside and outside, each with a Description string,
 * plus NullValue at 5.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WxAlignType
{
	[Description("left")]
	Left,
	[Description("center")]
	Center,
	[Description("right")]
	Right,
	[Description("inside")]
	Inside,
	[Description("outside")]
	Outside,
	[Description("null value")]
	NullValue
}
