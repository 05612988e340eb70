/// <summary>
/// Gives access to the current brush, text style and transform of a document.
/// </summary>
internal interface IDocumentServices
{
    BrushHandle   GetBrush();
    TextStyle   GetTextStyle();
    TransformValue   GetTransform();
}
