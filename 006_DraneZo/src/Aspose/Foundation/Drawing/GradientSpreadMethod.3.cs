/*
 * Chooses how a gradient continues past its ends: padded, repeated or reflected.
 */
namespace Aspose.Foundation.Drawing
{
	internal enum GradientSpreadMethod
	{
		Pad,
		Repeat,
		Reflect
	}
}
