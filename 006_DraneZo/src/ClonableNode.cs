sealed partial class ClonableNode : NodeBase
{
    internal override void Accept(IVisitor visitor)
    {
        // Double dispatch: the visitor's handler receives this node with its concrete type.
        visitor.__ne275e9fb807696bd4f60ebf1(this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override int GetNodeKind()
    {
        // Fixed kind code returned for every instance of this class.
        return 2;
    }

    public ClonableNode Clone()
    {
        // Goes through the shared cloning entry with deep set to true and fhzb as the parent. The
        // cast relies on CloneCore below producing a ClonableNode.
        ClonableNode copy = (ClonableNode)__nebae1fd3be2cc4d014876e1e(true, fhzb);
        return copy;
    }

    internal override CopyableItem CloneCore(bool deep, AnnotationParent parent)
    {
        // fhzi() runs first. Then a new node is created under the given parent and takes its state
        // from this one.
        fhzi();
        ClonableNode copy = new ClonableNode(parent);
        copy.__n8110204aae3290c262eb0991(this);
        CopyableItem result = copy;
        return result;
    }
}
