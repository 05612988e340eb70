/*
 * Height rules auto, exact and atLeast as Description texts (At_least maps to "atLeast"), with
 * NullValue as the last member.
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
