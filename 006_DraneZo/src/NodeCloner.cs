internal sealed partial class NodeCloner : XmlValueNode
{
    /// <summary>
    /// Clones by building a new NodeCloner from this node's GetContent() result.
    /// </summary>
    internal override CloneResult __nacba94ad74e147fdddc62b38()
    {
        return new NodeCloner(GetContent());
    }
}
