/// <summary>
/// Parses text into a document node and a content node, returning success as a bool and error text
/// through an out string. One overload also takes an enabled state.
/// </summary>
internal interface IPageParser {
    bool TryParse(string text, IPropertySet properties, ParseContext context, bool strict, bool cache, out IDocumentNode node, out IContentNode2 content, out string error);
    bool TryParse(string text, IPropertySet properties, ParseContext context, bool strict, bool cache, IEnabledState state, out IDocumentNode node, out IContentNode2 content, out string error);
}
