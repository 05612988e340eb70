/*
 * Fluent builder: each method returns IDrawingChain so calls can chain; DrawRect has int and float
 * overloads.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IDrawingChain : IDocumentFactory
	{
		IDrawingChain SetText(string text);
		IDrawingChain DrawRect(string name, int x, int y, int width, int height);
		IDrawingChain DrawRect(string name, float x, float y, float width, float height);
	}
}
