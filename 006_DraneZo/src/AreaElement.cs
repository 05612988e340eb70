/*
 * Exposes an HTML area element to scripts. Each string property reads or writes one DOM attribute
 * through the base class, and each read passes string.Empty as the fallback value. The rel token
 * list is built once in the constructor and returned unchanged on every read. NoHref and TabIndex
 * can be set but not read through these properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLAreaElement")]
[Scope(ElementKind.Dom)]
internal sealed class AreaElement : DomElement
{
    /// <summary>
    /// Created once per element, so every read of RelList hands back the same list object instead
    /// of a fresh one.
    /// </summary>
    private readonly TokenList relList;

    internal AreaElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        relList = BlobFactory.CreateBlob(this, Config2.CatalogKeys.aitb);
    }

    [Tag("relList")]
    public TokenList RelList
    {
        get { return relList; }
    }

    [Tag("accessKey")]
    public string AccessKey
    {
        get { return GetAttribute(Config2.CatalogKeys.aite, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.aite, value); }
    }

    [Tag("alt")]
    public string Alt
    {
        get { return GetAttribute(Config2.CatalogKeys.aitn, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.aitn, value); }
    }

    [Tag("coords")]
    public string Coords
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey006, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey006, value); }
    }

    [Tag("href")]
    public string Href
    {
        get { return GetAttribute(Config2.CatalogKeys.aisy, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.aisy, value); }
    }

    /// <summary>
    /// Has no getter, so a script can write this attribute from a bool but cannot read it back
    /// through this property.
    /// </summary>
    [Tag("noHref")]
    public bool NoHref
    {
        set { SetAttribute(Config2.CatalogKeys.aitp, value); }
    }

    [Tag("shape")]
    public string Shape
    {
        get { return GetAttribute(Config2.CatalogKeys.aitc, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.aitc, value); }
    }

    /// <summary>
    /// Also write-only: an int is stored into the attribute, and no matching getter exists here.
    /// </summary>
    [Tag("tabIndex")]
    public int TabIndex
    {
        set { SetAttribute(Config2.CatalogKeys.aitd, value); }
    }

    [Tag("target")]
    public string Target
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey025, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey025, value); }
    }
}
