/// <summary>
/// Extends INode2 with a readable, writable style name and style options.
/// </summary>
internal interface IStyleDefinition : INode2 {
    string GetStyleName();
    void SetStyleName(string value);
    StyleOptions GetOptions();
    void SetOptions(StyleOptions value);
}
