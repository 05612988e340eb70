using System.Runtime.InteropServices;

/// <summary>
/// Represents a CDATA section node.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("CDATASection")]
[Priority(PriorityLevel.High)]
internal sealed class CDATASection : TextNode6
{
    /// <summary>
    /// Gets the qualified name of this node.
    /// </summary>
    public override string NodeName
    {
        get { return AttributeNames.Default.CDataSection.ToName(); }
    }

    /// <summary>
    /// Returns the CDATA section node type.
    /// </summary>
    public override ushort NodeType
    {
        // 4 is the standard DOM CDATA_SECTION_NODE value that scripts compare nodeType against.
        get { return 4; }
    }
}
