/*
 * Three gradient spread choices: Pad (0, the default), Repeat and Reflect.
 */
namespace Aspose.Foundation.Drawing;

internal enum GradientSpreadMethod
{
	Pad,
	Repeat,
	Reflect
}
