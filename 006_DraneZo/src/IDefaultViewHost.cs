/// <summary>
/// Exposes a read-only defaultView to script, typed as the same interface this one extends.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DispIdAttribute]
[ComAttributeTag((AttributeTag)3)]
internal interface IDefaultViewHost : tf {
    [JsNameAttribute("defaultView")]
    tf DefaultView {
        get;
    }

}
