/*
 * An abstract node that keeps a list of GradientStop children in bgjr, together with two binding
 * values and a label. The tree hooks move data between nodes of this type: OnChildAdded shares the
 * other node's stop list, OnChildRemoved rebuilds a list from the other node's stops, and AddChild
 * copies both bindings. Each hook casts its argument, so a node of another type throws
 * InvalidCastException.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

internal abstract partial class XmlGroupNode : BoundElement2
{
    private InterpolationSpace primaryBinding;
    private ExtendMode2 secondaryBinding;
    private string label = StringDecoder2.GetString(1580252683);

    internal XmlGroupNode(XmlElement element, ResourceRegistry4 registry) : base(registry)
    {
    }

    private List<GradientStop> ReadStops(XmlElement element, ResourceRegistry4 registry)
    {
        List<GradientStop> stops = new List<GradientStop>();
        // Only element children become stops; text, comments and other node kinds are skipped.
        foreach (XmlNode node in element)
        {
            XmlElement child = node as XmlElement;
            if (child == null)
            {
                continue;
            }

            stops.Add(new GradientStop(child, registry));
        }

        return stops;
    }

    public List<GradientStop> GetChildren()
    {
        return bgjr;
    }

    public void SetChildren(List<GradientStop> children)
    {
        bgjr = children;
    }

    public InterpolationSpace GetPrimaryBinding()
    {
        return primaryBinding;
    }

    public void SetPrimaryBinding(InterpolationSpace value)
    {
        primaryBinding = value;
    }

    public ExtendMode2 GetSecondaryBinding()
    {
        return secondaryBinding;
    }

    public void SetSecondaryBinding(ExtendMode2 value)
    {
        secondaryBinding = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal override void OnChildAdded(TreeNode4 node)
    {
        XmlGroupNode other = (XmlGroupNode)node;
        // The list is taken by reference, so both nodes then share one list.
        SetChildren(other.GetChildren());
        base.OnChildAdded(node);
    }

    internal override void OnChildRemoved(TreeNode4 node)
    {
        XmlGroupNode other = (XmlGroupNode)node;
        // When the other node has no list, this node keeps its own.
        if (other.GetChildren() != null)
        {
            bgjr = new List<GradientStop>();
            foreach (GradientStop stop in other.bgjr)
            {
                bgjr.Add((GradientStop)stop.CreateChild(true, context3));
            }
        }

        base.OnChildRemoved(node);
    }

    internal override void AddChild(TreeNode4 node)
    {
        XmlGroupNode other = (XmlGroupNode)node;
        primaryBinding = other.primaryBinding;
        secondaryBinding = other.secondaryBinding;
        base.AddChild(other);
    }

    internal override void Reset()
    {
        // Requires the stop list to be set, because a foreach over a null list throws
        // NullReferenceException.
        foreach (GradientStop stop in GetChildren())
        {
            stop.Reset();
        }

        base.Reset();
    }
}
