/*
 * Four corner join styles numbered 0 to 3; an unset value reads as Miter.
 */
namespace Aspose.Presentation.Graphics.Visual
{
	internal enum LineJoin : int
	{
		Miter = 0,
		Bevel = 1,
		Round = 2,
		MiterClipped = 3,
	}
}
