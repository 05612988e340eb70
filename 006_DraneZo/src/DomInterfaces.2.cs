/// <summary>
/// Declares DOM contracts whose members carry ApiName strings matching standard Web API names such
/// as setTimeout, getAll and nextElementSibling. The C# names can differ from these strings, as
/// FirstElementChild2 does. IStyleSheetEvents extends IStyleSheet3 with add and remove pairs for
/// listeners, captures and targets. Most interfaces also carry ComVisible, Dom, Definition or
/// ComponentVersion attributes. Properties here declare only getters, so every exposed property is
/// read-only through these contracts.
/// </summary>
internal interface IStyleSheetEvents : IStyleSheet3
{
    void Attach(StyleOwner owner);
    void AddHandler(StyleListener listener);
    void RemoveHandler(StyleListener listener);
    void AddCapture(StyleListener listener);
    void RemoveCapture(StyleListener listener);
    void Notify(StyleListener listener);
    void AddTarget(StyleTarget target);
    void RemoveTarget(StyleTarget target);
}

[Definition]
internal interface INavigatorInfo
{
    [ApiName("plugins")]
    ISearchableList Plugins
    {
        get;
    }
    [ApiName("mimeTypes")]
    MimeTypeList MimeTypes
    {
        get;
    }
    [ApiName("javaEnabled")]
    bool JavaEnabled
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("UrlSearchParams")]
[ComponentVersion(AttributeTarget.Standard)]
internal interface IUrlSearchParams : System.Collections.Generic.IEnumerable<string[]>, System.Collections.IEnumerable
{
    [ApiName("append")]
    void Append(string name, string value);
    [ApiName("delete")]
    void Delete(string name);
    [ApiName("get")]
    string Get(string name);
    [ApiName("getAll")]
    System.Collections.Generic.IList<string> GetAll(string name);
    [ApiName("has")]
    bool Has(string name);
    [ApiName("set")]
    void Set(string name, string value);
    [ApiName("sort")]
    void Sort();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[Definition]
[ComponentVersion(AttributeTarget.Standard)]
internal interface ITimerService
{
    [ApiName("setTimeout")]
    int SetTimeout(object handler, int timeout, object[] arguments);
    [ApiName("clearTimeout")]
    void ClearTimeout(int handle);
    [ApiName("setInterval")]
    int SetInterval(object handler, int timeout, object[] arguments);
    [ApiName("clearInterval")]
    void ClearInterval(int handle);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[Definition]
[ComponentVersion(AttributeTarget.Standard)]
internal interface INodeNavigation
{
    /// <summary>
    /// Legacy marks these two getters, whose C# names end in 2 while their ApiName strings stay
    /// firstElementChild and lastElementChild.
    /// </summary>
    [ApiName("firstElementChild")]
    [Legacy]
    Element2 FirstElementChild2
    {
        get;
    }
    [ApiName("lastElementChild")]
    [Legacy]
    Element2 LastElementChild2
    {
        get;
    }
    [ApiName("previousElementSibling")]
    Element2 PreviousElementSibling
    {
        get;
    }
    [ApiName("nextElementSibling")]
    Element2 NextElementSibling
    {
        get;
    }
    [ApiName("childElementCount")]
    int ChildElementCount2
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion(AttributeTarget.Standard)]
internal interface ITokenList : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
    /// <summary>
    /// Unlike most contracts here, ITokenList's members carry no ApiName. Its indexer reads a token
    /// by int position, and GetLength returns a long.
    /// </summary>
    string GetValue();
    long GetLength();
    string this[int index]
    {
        get;
    }
    void Add(string token);
    void Remove(string token);
}

[Definition]
internal interface ILanguage
{
    [ApiName("language")]
    string Language
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Definition]
[ComponentVersion(AttributeTarget.Standard)]
internal interface IEventTarget
{
    [ApiName("dispatchEvent")]
    bool DispatchEvent(IEventArgs args);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("CSSKeyframeRule")]
[ComponentVersion(AttributeTarget.Standard)]
internal interface ICssKeyframeRule : ICSSRule
{
    string KeyText
    {
        get;
    }
    ICssStyleDeclaration Style
    {
        get;
    }
}

/// <summary>
/// Exposed under the ApiName CSSFontFaceRule, it adds only a Style declaration to ICSSRule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("CSSFontFaceRule")]
[ComponentVersion(AttributeTarget.Standard)]
internal interface ElementTarget : ICSSRule
{
    ICssStyleDeclaration Style
    {
        get;
    }
}
