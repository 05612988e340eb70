/*
 * A style declaration that is also an enumerable dictionary of named nodes. It groups border,
 * margin, padding, font, color, size, position, display and overflow entries, and takes whole CSS
 * text through SetCssText.
 */
using System.Collections.Generic;
internal interface IStyleDeclaration2 : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, System.Collections.IEnumerable {
    IGroupNode2 GetBorder();
    IGroupNode2 GetMargin();
    IGroupNode2 GetPadding();
    IGroupNode2 GetFont();
    IGroupNode2 GetColor();
    IGroupNode2 GetWidth();
    IGroupNode2 GetHeight();
    IGroupNode2 GetPosition();
    IGroupNode2 GetDisplay();
    IGroupNode2 GetOverflow();
    void SetCssText(string text);
}
