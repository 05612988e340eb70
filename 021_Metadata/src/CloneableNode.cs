/// <summary>
/// Value node that holds a reference to another ValueBase; copying and cloning share that reference
/// and never duplicate the linked node.
/// </summary>
internal sealed class CloneableNode : UnsupportedMemberBase
{
    private ValueBase linkedNode;


    public ValueBase GetLinkedNode()
    {
        return this.linkedNode;
    }

    public void SetLinkedNode(ValueBase value)
    {
        this.linkedNode = value;
    }

    public override ValueBase CopyFrom(ValueBase source)
    {
        this.hpy(source.lmz());

        // Only a source whose hpy() is 23 is accepted and cast to CloneableNode; any other source
        // throws, although lmz has already been copied by then.
        if (source.hpy() == 23)
        {
            this.SetLinkedNode(((CloneableNode)source).GetLinkedNode());
        }
        else
        {
            throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }


    public override ValueBase GetUnsupportedValue()
    {
        var clone = new CloneableNode();
        clone.SetLinkedNode(this.GetLinkedNode());
        clone.hpy(this.lmz());
        return clone;
    }
}
