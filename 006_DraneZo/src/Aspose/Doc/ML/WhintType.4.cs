/*
 * Hint choices whose Description strings differ from their names; for example, Fareast carries
 * "eastAsia".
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
