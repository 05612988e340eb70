/*
 * Draws a PathGeometry within an IGeometry2 context.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface ISceneRenderer
	{
		void Draw(IGeometry2 geometry, PathGeometry path);
	}
}
