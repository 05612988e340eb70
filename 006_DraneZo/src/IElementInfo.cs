/// <summary>
/// Element info that gives a style, name, attributes, subtype, optional index, id, class, title,
/// language, parent and text.
/// </summary>
internal interface IElementInfo : IGraphicGroup, IPageElements
{
    ElementStyle GetStyle();
    string GetName();
    IObjectDictionary GetAttributes();
    INamedValue GetSubtype();
    int? GetIndex();
    string GetId();
    string GetClassName();
    string GetTitle();
    string GetLanguage();
    ElementParent GetParent();
    string GetText();
}
