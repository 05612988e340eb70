/*
 * Scriptable DOM element that exposes the attributes of an object element as properties. Most
 * string properties read and write one catalog-keyed attribute through GetAttribute and
 * SetAttribute, each getter passing string.Empty as its second argument; Declare instead tracks
 * whether its attribute is present at all. Form, Hspace, TabIndex and Vspace have setters only.
 * The session and the content document are built lazily, on the first GetSession or GetDocument
 * call, and are then reused for the element's lifetime.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLObjectElement")]
[Scope(ElementKind.Html)]
internal sealed partial class HtmlObjectElement : DomElement
{
    /// <summary>
    /// Created by NewSession on first access; a Lazy&lt;T&gt; built from a delegate alone uses its
    /// thread-safe default mode, so the factory runs at most once and its result, or its exception,
    /// is cached.
    /// </summary>
    private Lazy<DocumentSession2> session;
    /// <summary>
    /// Filled by CreateContentDocument on the first GetDocument call; every later call returns that
    /// same document.
    /// </summary>
    private Lazy<DomDocument> contentDocument;
    /// <summary>
    /// Holds the reference assigned through Form; no attribute mirrors it.
    /// </summary>
    private FormElement2 form;
    internal HtmlObjectElement(QualifiedName name, DomDocument ownerDocument) : base(name, ownerDocument)
    {
        session = new Lazy<DocumentSession2>(NewSession);
        contentDocument = new Lazy<DomDocument>(CreateContentDocument);
    }

    [Tag("form")]
    [Exposed]
    public FormElement2 Form
    {
        set
        {
            // Stores the reference as given, including null, without touching any attribute.
            form = value;
        }
    }

    [Tag("code")]
    public string Code
    {
        get
        {
            // The attribute is named by a catalog key rather than a literal; each string property
            // below follows this same get/set pair with its own key.
            return GetAttribute(Config2.CatalogKeys.CatalogKey020, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey020, value);
        }
    }

    [Tag("align")]
    public string Align
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey023, value);
        }
    }

    [Tag("archive")]
    public string Archive
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey021, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey021, value);
        }
    }

    [Tag("border")]
    public string Border
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey058, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey058, value);
        }
    }

    [Tag("codeBase")]
    public string CodeBase
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey019, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey019, value);
        }
    }

    [Tag("codeType")]
    public string CodeType
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey075, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey075, value);
        }
    }

    [Tag("classId")]
    public string ClassId
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey076, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey076, value);
        }
    }

    [Tag("data")]
    public string Data
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey074, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey074, value);
        }
    }

    [Tag("declare")]
    public bool Declare
    {
        get
        {
            // True when the attribute node exists, whatever its value, so an empty declare
            // attribute still counts as set.
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey073);
        }

        set
        {
            // Hands the flag to Accessors.ApplyAttribute, which settles whether the node ends up
            // present; the getter reads only that presence.
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey073, value);
        }
    }

    [Tag("height")]
    public string Height
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey018, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey018, value);
        }
    }

    [Tag("hspace")]
    public int Hspace
    {
        set
        {
            // Passes the int straight to SetAttribute with no range check here.
            SetAttribute(Config2.CatalogKeys.CatalogKey017, value);
        }
    }

    [Tag("name")]
    public string Name
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey009, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey009, value);
        }
    }

    [Tag("standby")]
    public string Standby
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey072, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey072, value);
        }
    }

    [Tag("tabIndex")]
    public int TabIndex
    {
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey012, value);
        }
    }

    [Tag("type")]
    public string Type
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey041, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey041, value);
        }
    }

    [Tag("useMap")]
    public string UseMap
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey056, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey056, value);
        }
    }

    [Tag("vspace")]
    public int Vspace
    {
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey015, value);
        }
    }

    [Tag("width")]
    public string Width
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey014, string.Empty);
        }

        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey014, value);
        }
    }

    internal DomDocument GetDocument()
    {
        // The first call runs CreateContentDocument; later calls return the cached instance.
        return contentDocument.Value;
    }

    private DocumentSession2 GetSession()
    {
        // Triggers NewSession on first use only.
        return session.Value;
    }

    private DocumentSession2 NewSession()
    {
        // The double cast through object skips the compile-time type check; if the owner
        // document's context is not a DocumentSession2 this throws InvalidCastException, which the
        // lazy wrapper caches and rethrows on every later GetSession.
        return ((DocumentSession2)(object)OwnerDocument.Context).CreateSession();
    }
}
