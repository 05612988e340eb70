/*
 * Enumerable style collection, keyed by string to IDomElement, that is also a named-item
 * collection and a style map. It offers getter and setter pairs for eleven style slots, each typed
 * IDocumentRef.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleCollection : INamedItemCollection, IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
    /// <summary>
    /// All eleven slots use IDocumentRef for both getter and setter, so a reference read from one
    /// slot can be assigned to any other.
    /// </summary>
    IDocumentRef GetDefaultStyle();
    void SetDefaultStyle(IDocumentRef style);
    IDocumentRef GetInheritedStyle();
    void SetInheritedStyle(IDocumentRef style);
    IDocumentRef GetBorderStyle();
    void SetBorderStyle(IDocumentRef style);
    IDocumentRef GetFontStyle();
    void SetFontStyle(IDocumentRef style);
    IDocumentRef GetTextStyle();
    void SetTextStyle(IDocumentRef style);
    IDocumentRef GetLineStyle();
    void SetLineStyle(IDocumentRef style);
    IDocumentRef GetFillStyle();
    void SetFillStyle(IDocumentRef style);
    IDocumentRef GetStrokeStyle();
    void SetStrokeStyle(IDocumentRef style);
    IDocumentRef GetShadowStyle();
    void SetShadowStyle(IDocumentRef style);
    IDocumentRef GetMarginStyle();
    void SetMarginStyle(IDocumentRef style);
    IDocumentRef GetPaddingStyle();
    void SetPaddingStyle(IDocumentRef style);
}
