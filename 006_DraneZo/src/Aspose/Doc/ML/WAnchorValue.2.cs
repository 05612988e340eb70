/*
 * Anchor kinds text, margin and page, each tagged with a Description attribute holding its
 * lowercase text, plus a last NullValue member.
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
