/// <summary>
/// Numbers accessor and member kinds, with None at zero as the default value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("CSSStyleDeclaration")]
[Exposure(ExposureLevel.All)]
internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle {
    [DomName("cssText")]
    string CssText {
        get;
        set;
    }

    [DomName("getPropertyValue")]
    string GetPropertyValue(string propertyName);

    /// <summary>
    /// Returns a ResultCode rather than a string, unlike the other property getters.
    /// </summary>
    [DomName("getPropertyCSSValue")]
    ResultCode GetPropertyCssValue(string propertyName);

    [DomName("removeProperty")]
    string RemoveProperty(string propertyName);

    [DomName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);

    [DomName("setProperty")]
    void SetProperty(string propertyName, string value);

    /// <summary>
    /// Shares the setProperty script name with the two-argument form and adds a priority string.
    /// </summary>
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    /// <summary>
    /// Named Length2 in C# but exposed as length, pairing with the item indexer.
    /// </summary>
    [DomName("length")]
    int Length2 {
        get;
    }

    [DomName("item")]
    string this[int index] {
        get;
    }

    [DomName("parentRule")]
    [mob]
    ICssRule ParentRule2 {
        get;
    }
}
