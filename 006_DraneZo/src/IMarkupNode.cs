/// <summary>
/// Drawing-context node exposing start and end ContentObject values and an IntegerValue2 length.
/// </summary>
internal interface IMarkupNode : IDrawingContext, IDocumentNode2, IDocumentNode
{
    ContentObject GetStart();
    ContentObject GetEnd();
    IntegerValue2 GetLength();
}
