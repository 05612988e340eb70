/*
 * Hint kinds with Description texts; Fareast maps to "eastAsia", so a member name and its text can
 * differ.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML;

internal enum WhintType
{
	[Description("default")]
	Default,
	[Description("eastAsia")]
	Fareast,
	[Description("cs")]
	Cs,
	[Description("null value")]
	NullValue
}
