/// <summary>
/// Supplies an fsh, a jln, an index and a ParagraphStyle.
/// </summary>
internal interface IPathContext
{
    fsh GetCanvas();

    jln GetPen();

    int GetIndex();

    ParagraphStyle GetStyle();
}
