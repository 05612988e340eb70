using System.Runtime.InteropServices;

/// <summary><p>Represents a notation declared in a document type declaration.
/// </p></summary>
[ComVisible(true)]
[Scriptable]
[DomName("Notation")]
[Priority(PriorityLevel.High)]
internal sealed class DocumentTypeNode : Node3
{
    private string _nodeName;
    private string _publicId;
    private string _systemId;

    #region ctor

    /// <summary>
    /// The name is interned through the document's name table. Public and system identifiers are
    /// stored as given, including null.
    /// </summary>
    internal DocumentTypeNode(string name, string publicId, string systemId, DocumentContext doc) : base(doc)
    {
        _nodeName = doc.GetNameTable().Intern(name);
        PublicId = publicId;
        SystemId = systemId;
    }

    #endregion

    #region public members

    #region PublicId property

    /// <summary>
    /// Gets public identifier of the notation. Read-only string.
    /// </summary>
    [DomName("publicId")]
    public string PublicId
    {
        get
        {
            return _publicId;
        }
        // Private, so the identifier cannot change after construction.
        private set
        {
            _publicId = value;
        }
    }

    #endregion

    #region SystemId property

    /// <summary>
    /// Gets system identifier of the notation. Read-only string.
    /// </summary>
    [DomName("systemId")]
    public string SystemId
    {
        get
        {
            return _systemId;
        }
        // Private, so the identifier cannot change after construction.
        private set
        {
            _systemId = value;
        }
    }
    #endregion

    #region NodeName property
    /// <summary>
    /// Gets name of current node.
    /// </summary>
    public override string NodeName
    {
        get
        {
            return _nodeName;
        }
    }
    #endregion

    #region NodeType property

    /// <summary>
    /// Gets type of current node. Always returns 12 (notation node) for any instances of this class.
    /// </summary>
    public override ushort NodeType
    {
        get
        {
            return 12;
        }
    }

    #endregion

    #endregion
}
