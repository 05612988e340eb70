/*
 * Node that keeps a list of Revision children, a primary target fixed at construction, and a
 * current target that starts as the same object and can be replaced later. It also holds an int of
 * bit flags addressed by position. ToString writes the index, the primary target's priority, one
 * marker per bit and the children.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class LinkAnnotation2 : NodeBase6
{
    internal List<Revision> children;
    private TagGroup primaryTarget;
    protected int bitFlags;
    private TagGroup currentTarget;

    internal LinkAnnotation2(ILayoutNode2 node, List<Revision> children, TagGroup target) : base(node)
    {
        this.children = children;
        primaryTarget = target;
        currentTarget = target;
    }

    /// <summary>
    /// These are bit positions, not masks: both bit methods shift 1 left by the position, so
    /// IsBitSet(OpenBit) tests mask 2 and IsBitSet(ClosedBit) tests mask 4.
    /// </summary>
    public static int OpenBit = 1;
    public static int ClosedBit = 2;

    internal void SetCurrentTarget(TagGroup target)
    {
        this.currentTarget = target;
    }

    internal TagGroup GetCurrentTarget()
    {
        return currentTarget;
    }

    internal TagGroup GetPrimaryTarget()
    {
        return primaryTarget;
    }

    /// <summary>
    /// Reads the owner of the first child, so an empty children list throws here.
    /// </summary>
    internal LinkTarget GetFirstSource()
    {
        return children[0].Owner.byjm();
    }

    /// <summary>
    /// For example, bitFlags 6 has bits 1 and 2 set.
    /// </summary>
    public bool IsBitSet(int bit)
    {
        return (bitFlags & 1 << bit) != 0;
    }

    public void SetBit(int bit, bool value)
    {
        if (value)
        {
            bitFlags |= (1 << bit);
            return;
        }
        bitFlags &= ~(1 << bit);
    }

    public override bool HasChildren()
    {
        return true;
    }

    public override string ToString()
    {
        var builder = new StringBuilder(StringDecoder2.DecodeString(1579533294));
        builder.Append(GetIndex());
        builder.Append('[');
        builder.Append(primaryTarget.GetPriority()).Append('/');
        builder.Append(IsBitSet(OpenBit) ? StringDecoder2.DecodeString(1580565794) : StringDecoder2.DecodeString(1580698598));
        // When a bit is unset, the same decoded string is written for both positions.
        builder.Append(IsBitSet(ClosedBit) ? StringDecoder2.DecodeString(1580565978) : StringDecoder2.DecodeString(1580698598)).Append(']');
        builder.Append('(');
        builder.Append(children);
        builder.Append(')');
        return builder.ToString();
    }
}
