/// <summary>
/// Provides the resource lookups for a page owner: separate dictionaries for fonts, images,
/// shadings, patterns and ExtGState, plus an XObject dictionary.
/// </summary>
internal interface IPageResources
{
    ResourceOwner GetOwner();

    ResourceDictionary GetFontMap();
    ResourceDictionary GetImageMap();
    ResourceDictionary GetShadingMap();
    ResourceDictionary GetPatternMap();
    ResourceDictionary GetExtGStateMap();

    XObjectDictionary GetXObjectMap();
}
