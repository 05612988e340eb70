/*
 * Scriptable, COM-visible interface tagged CSSPageRule that extends ICssRule with a readable and
 * writable selectorText string and a get-only ICssStyleDeclaration style; each member's Tag string
 * matches its member name.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CSSPageRule")]
[Scope(ElementKind.Interface)]
internal interface ICssPageRule : ICssRule {
    [Tag("selectorText")]
    string selectorText { get; set; }
    [Tag("style")]
    ICssStyleDeclaration style { get; }

}
