/*
 * Layer exposing a transform edit, a style list, and visibility and lock flags.
 */
using SD = System.Drawing;

namespace DraneZo
{
	internal interface IShapeLayer
	{
		Edit GetTransform();

		ItemList3 GetStyle();

		bool IsVisible();

		bool IsLocked();
	}
}
