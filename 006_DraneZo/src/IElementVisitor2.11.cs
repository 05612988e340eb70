/// <summary>
/// Visitor with one callback each for frame, text, image and table nodes.
/// </summary>
internal interface IElementVisitor2
{
    void AcceptFrame(IFrameNode frame);
    void AcceptText(ITextLeaf text);
    void AcceptImage(IImageNode image);
    void AcceptTable(ITableNode table);
}
