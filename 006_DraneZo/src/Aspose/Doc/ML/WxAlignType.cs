/*
 * Alignment choices left, center, right, inside and outside, each with its lowercase name as
 * Description text, and NullValue last.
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
