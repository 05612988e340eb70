/*
 * A script-visible embed element. Its src, type, width and height properties read and write
 * attributes as strings, giving an empty string when an attribute is absent. It lazily creates a
 * session from the owner document's context and a plugin document, each on first use.
 */
using System;

[Scriptable]
[Tag("HTMLEmbedElement")]
internal sealed partial class HTMLEmbedElement : DomElement
{
    private Lazy<DocumentSession2> implementationSession;
    private Lazy<DomDocument> implementationDocument;

    internal HTMLEmbedElement(QualifiedName name, DomDocument ownerDocument) : base(name, ownerDocument)
    {
        // Lazy defers creation until the first access to Value. It then caches the result, and
        // with this constructor creation runs at most once even when threads race.
        this.implementationSession = new Lazy<DocumentSession2>(this.CreateImplementationSession);
        this.implementationDocument = new Lazy<DomDocument>(this.CreatePlugin);
    }

    [Tag("src")]
    internal string Src
    {
        // The property is stored under CatalogKey050. The empty-string default means callers never
        // see null for a missing attribute.
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey050, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey050, value); }
    }

    [Tag("type")]
    internal string Type
    {
        get { return this.GetAttribute(Config2.CatalogKeys.Type, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.Type, value); }
    }

    [Tag("width")]
    internal string Width
    {
        get { return this.GetAttribute(Config2.CatalogKeys.Width, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.Width, value); }
    }

    [Tag("height")]
    internal string Height
    {
        // Height is stored under CatalogKey018.
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey018, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey018, value); }
    }

    internal DomDocument GetPlugin()
    {
        // The first call builds the plugin document through CreatePlugin, and later calls return
        // that same instance.
        return this.implementationDocument.Value;
    }

    private DocumentSession2 GetImplementationSession()
    {
        return this.implementationSession.Value;
    }

    private DocumentSession2 CreateImplementationSession()
    {
        // The owner document's context must actually be a DocumentSession2, or this cast throws
        // when the session is first requested.
        return ((DocumentSession2)(object)this.OwnerDocument.Context).CreateSession();
    }
}
