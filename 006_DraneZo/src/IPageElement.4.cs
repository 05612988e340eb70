/*
 * Page-element contract over INodeLink2, IPage and IContentNode2. It mixes read-only getters for
 * settings, fill, line style, layout, bounds, rotation, opacity, padding, owner, clip and
 * alignment with get/set pairs for border, shadow, size, margin and parent.
 */
using System.Xml.Serialization;

internal interface IPageElement : INodeLink2, IPage, IContentNode2
{
    IPdfDictionary GetFontSettings();
    ILabeledText GetBorderStyle();
    void SetBorderStyle( ILabeledText borderStyle );
    IPageLookup GetFillColor();
    lhr GetShadow();
    void SetShadow( lhr shadow );
    IPdfDictionary GetLineStyle();
    IPageList GetLayout();
    IPage GetParent4();
    void SetParent( IPage parent );
    IPdfDictionary GetBounds();
    IResourceMap2 GetRotation();
    IFieldCollection2 GetOpacity();
    IPdfDictionary GetPadding();
    INodeLink2 GetOwner();
    IDictionaryResource GetSize2();
    void SetSize( IDictionaryResource size );
    ner GetMargin();
    void SetMargin( ner margin );
    cok GetClip();
    IPdfDictionary GetAlignment();
    void Apply( ner source, bool overwrite );
    /// <summary>
    /// Takes raw bytes instead of an ner value; both Apply overloads carry an overwrite flag.
    /// </summary>
    void Apply( byte[] data, bool overwrite );
    object GetTag();
    void Reset();
    void AttachChild( string name, IPage child );
    IResourceMap2 GetState( bool create );
}
