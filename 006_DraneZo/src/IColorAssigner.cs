/// <summary>
/// Sets a color on an IDocumentNode3 from either a uint or a wur. Some overloads also take bgg
/// options and a PathSink; ApplyColor requires the fullest argument set.
/// </summary>
internal interface IColorAssigner
{
    void SetValue(IDocumentNode3 node, uint value);
    void SetValue(IDocumentNode3 node, uint value, bgg options);
    void SetValue(IDocumentNode3 node, wur color);
    void SetValue(IDocumentNode3 node, wur color, bgg options);
    void SetValue(IDocumentNode3 node, wur color, PathSink sink, bgg options);
    void ApplyColor(IDocumentNode3 node, wur color, PathSink sink, bgg options);
}
