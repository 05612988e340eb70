/// <summary>
/// Browser-exposed ChildNode binding with one script-visible remove method.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[CssName("ChildNode")]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IChildNode {
    [CssName("remove")]
    void Remove();
}
