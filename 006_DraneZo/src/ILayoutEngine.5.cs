/// <summary>
/// Lays out a whole IDocumentContext, or only a given selection within it.
/// </summary>
internal interface ILayoutEngine
{
    void Layout(IDocumentContext context);
    void LayoutSelection(IDocumentContext context, ycd selection);
}
