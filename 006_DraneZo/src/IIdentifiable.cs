/*
 * Creates drawing contexts, either fresh or from an existing IDrawingContext3.
 */
using DraneZo.Text;
using DraneZo.Operators;
internal interface IIdentifiable
{
IDrawingContext3 Create();
IDrawingContext3 Create(IDrawingContext3 context);
}
