/// <summary>
/// Node that exposes its reader, kind and entries, and that can gain entries and be renamed.
/// </summary>
internal interface INode2 : INodeBase
{
    IXmlNodeReader     GetReader();
    NodeKind     GetKind();
    NodeEntry     GetEntry();
    NodeEntry[] GetEntries();
    bool   HasEntries();
    void   AddEntry(NodeEntry entry);
    void   SetName(string name);
}
