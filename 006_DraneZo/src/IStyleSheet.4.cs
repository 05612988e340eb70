/// <summary>
/// XML-cursor style sheet exposing resources, href, media, rules and disabled state, with setters
/// for media and title.
/// </summary>
internal interface IStyleSheet : IXmlCursor
{
    IResourceLookup GetResourceLookup();
    HrefValue GetHref();
    StyleItem GetMedia();
    StyleItem[] GetRules();
    bool IsDisabled();
    void SetMedia(StyleItem p0);
    void SetTitle(string p0);
}
