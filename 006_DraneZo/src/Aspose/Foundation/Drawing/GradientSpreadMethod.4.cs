/*
 * Declares the three ways a gradient can continue past its ends.
 */
namespace Aspose.Foundation.Drawing
{
    internal enum GradientSpreadMethod
    {
        Pad,
        Repeat,
        Reflect,
    }
}
