/// <summary>
/// Exposes a document's style sheet list to script under the name styleSheets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IDocumentStyles {
    [BindingName("styleSheets")]
    IStyleSheetList styleSheets {
        get;
    }
}
