/// <summary>
/// Creates container elements from a source, and creates nodes, leaves and containers by integer
/// kind.
/// </summary>
internal interface IElementFactory2 {
IContainerNode CreateElement(gfm source);
Content CreateNode(int kind);
Content CreateLeaf(int kind);
mzh CreateContainer(int kind);
}
