/*
 * Stroke description with a root, foreground and background, a pen, start and end modes, and a
 * float width.
 */
namespace DraneZo
{
	internal interface IStrokeStyle2
	{
		StyleRoot GetRoot();

		ITypedObject GetForeground();

		ITypedObject GetBackground();

		CssCalcHelper GetPen();

		DrawMode GetStart();

		DrawMode GetEnd();

		float GetWidth();
	}
}
