/*
 * Vertical alignments with Description strings. Inline is 0 and so the default, and NullValue is
 * 6.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WyAlignType
{
	[Description("inline")]
	Inline,
	[Description("top")]
	Top,
	[Description("center")]
	Center,
	[Description("bottom")]
	Bottom,
	[Description("inside")]
	Inside,
	[Description("outside")]
	Outside,
	[Description("null value")]
	NullValue
}
