/// <summary>
/// Exposes a read-only style declaration to script under the name style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DispIdAttribute]
[ComAttributeTag((AttributeTag)3)]
internal interface IStyleHost {
    [JsNameAttribute("style")]
    IStyleDeclaration Style {
        get;
    }

}
