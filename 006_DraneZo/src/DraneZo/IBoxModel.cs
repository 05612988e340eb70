/*
 * Exposes a size, five ContentKind4 values for top, right, bottom, left and origin, and an
 * EdgeKind value.
 */
namespace DraneZo
{
	internal interface IBoxModel
	{
		UnicodeBidiConverter GetSize();

		ContentKind4 GetTop();

		ContentKind4 GetRight();

		ContentKind4 GetBottom();

		ContentKind4 GetLeft();

		ContentKind4 GetOrigin();

		EdgeKind GetFonts();
	}
}
