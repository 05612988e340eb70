/// <summary>
/// Sibling-tree scope node that exposes style, font family, color and document metadata strings
/// such as title, author and language. It also provides a nested ordered map of PdfObject values,
/// plus a single-level map fetched by key.
/// </summary>
internal interface IPropertyTable : ISiblingTree, IScopeNode
{
    StyleInfo GetStyle();
    string GetFontFamily();
    string GetColor();
    OrderedMap<string, OrderedMap<string, PdfObject>> GetNestedMap();
    string GetFileName();
    string GetTitle();
    string GetNamespace();
    string GetAuthor();
    string GetComment();
    string GetLanguage();
    string GetKeyword();
    string GetSummary();
    OrderedMap<string, PdfObject> GetEntry(string key);
}
