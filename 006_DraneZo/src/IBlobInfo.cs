/// <summary>
/// COM-visible, browser-exposed blob giving its size and type, and slicing by start, end and
/// content type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IBlobInfo {
    [CssName("size")]
    ulong Size {
        get;
    }
    [CssName("type")]
    string Type {
        get;
    }
    [CssName("slice")]
    IBlobInfo Slice(ulong start, ulong end, string contentType);
}
