/// <summary>
/// Node that copies itself, merges with another node and parses XML nodes.
/// </summary>
internal interface IPathNode {
    IPathNode Copy();
    IPathNode Merge(IPathNode other);
    pbv Parse(System.Xml.XmlNode node);
}
