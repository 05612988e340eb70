/// <summary>
/// DOM node that reports node type 12, the DOM notation type, and carries a name plus public and
/// system identifiers. The constructor passes the name through the owning document's factory cris()
/// before storing it, while the identifiers are stored as given. Their setters are private, so all
/// three stay fixed after construction, and NodeName returns the stored name.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("Notation")]
[ScopeAttribute(ElementKind.Interface)]
internal sealed class XmlDocumentType2 : Node4
{
    #region Fields
    private string nodeName;
    private string publicId;
    private string systemId;
    #endregion

    #region Constructors
    internal XmlDocumentType2(string name, string publicIdentifier, string systemIdentifier, DomDocument document) : base(document)
    {
        nodeName = document.GetFactory().cris(name);
        PublicId = publicIdentifier;
        SystemId = systemIdentifier;
    }
    #endregion

    #region Properties
    [TagAttribute("publicId")]
    public string PublicId
    {
        get
        {
            return publicId;
        }
        private set
        {
            publicId = value;
        }
    }

    [TagAttribute("systemId")]
    public string SystemId
    {
        get
        {
            return systemId;
        }
        private set
        {
            systemId = value;
        }
    }

    public override string NodeName
    {
        get
        {
            return nodeName;
        }
    }

    public override ushort NodeType => 12;
    #endregion
}
