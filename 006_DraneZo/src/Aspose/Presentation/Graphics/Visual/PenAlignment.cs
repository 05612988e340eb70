/*
 * Five pen placement codes numbered 0 to 4; an unset value reads as Center.
 */
namespace Aspose.Presentation.Graphics.Visual
{
	internal enum PenAlignment : int
	{
		Center = 0,
		Inset = 1,
		Outset = 2,
		Left = 3,
		Right = 4,
	}
}
