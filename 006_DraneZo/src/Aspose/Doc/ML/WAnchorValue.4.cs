/*
 * Anchor choices text, margin and page, each with a Description string, plus NullValue.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WAnchorValue
{
	[Description("text")]
	Text,
	[Description("margin")]
	Margin,
	[Description("page")]
	Page,
	[Description("null value")]
	NullValue
}
