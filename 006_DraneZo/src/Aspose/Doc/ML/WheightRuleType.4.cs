/*
 * Height rule choices auto, exact and atLeast, held as Description strings, plus NullValue.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WheightRuleType
{
	[Description("auto")]
	Auto,
	[Description("exact")]
	Exact,
	[Description("atLeast")]
	At_least,
	[Description("null value")]
	NullValue
}
