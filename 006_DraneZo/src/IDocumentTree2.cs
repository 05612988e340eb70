/*
 * Disposable tree node that also writes content and holds properties; GetRoot and GetParent return
 * AnchorFlags, while the first, last, next and previous relatives come back as CssValue.
 */
using System;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IDocumentTree2 : IContentWriter, IPropertySet, System.IDisposable {
    AnchorFlags GetRoot();
    AnchorFlags GetParent();
    CssValue GetFirstChild();
    CssValue GetLastChild();
    CssValue GetNextSibling();
    CssValue GetPreviousSibling();
}
