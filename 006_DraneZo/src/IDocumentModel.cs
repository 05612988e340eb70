/// <summary>
/// Supplies a container style, a bounds value, the list of child NodeBase6 elements, context layout
/// and style, and a minimum-width offset.
/// </summary>
internal interface IDocumentModel {
    LayoutValue GetStyleForContainer();
    Point22 GetBoundsValue();
    System.Collections.Generic.List<NodeBase6> GetChildElements();
    StyleSpec GetContextLayout();
    DocumentMetadata GetContextStyle();
    int GetMinWidthOffset();
}
