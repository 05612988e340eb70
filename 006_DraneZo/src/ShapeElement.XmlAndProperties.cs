/*
 * Builds, loads, visits and copies a shape node that holds an ordered list of ChildNode items,
 * reached through fjcv, plus Closed, Origin, Smooth and Reversed settings. Shapes come either from
 * code through the constructors or from XML through LoadFromXml, which reads the attributes and
 * then creates one child object per recognized element. AcceptVisitor lets the visitor stop the
 * walk before the children are visited, and cloning copies the settings with CopyFrom before
 * passing the source to fjcw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class ShapeElement : ContainerBase<ChildNode>
{
    /// <summary>
    /// Children are added in list order, and Smooth starts out true.
    /// </summary>
    internal ShapeElement(ParameterBox parameters, PointF origin, List<ChildNode> children, bool closed = false) : base(parameters)
    {
        Smooth = true;
        Origin = origin;
        Closed = closed;
        foreach (ChildNode child in children)
        {
            fjcv().Add(child);
        }
    }

    /// <summary>
    /// Chains to the single-argument constructor, so Smooth is also true here; this shape starts
    /// with no children.
    /// </summary>
    internal ShapeElement(ParameterBox parameters, PointF origin, bool closed = false) : this(parameters)
    {
        Origin = origin;
        Closed = closed;
    }

    internal ShapeElement(ParameterBox parameters) : base(parameters)
    {
        Smooth = true;
    }

    internal override void LoadFromXml(XmlElement element)
    {
        Closed = FillRuleParser.fjcm(element, StringTable.bsud(408469731), false);
        Origin = FillRuleParser.fjco(element, StringTable.bsud(408548179), true);
        string smooth = FillRuleParser.fjck(element, StringTable.bsud(408469746), false);
        // Smooth is true when the attribute is missing or empty or equals the table entry; any
        // other value makes it false.
        Smooth = string.IsNullOrEmpty(smooth) || smooth == StringTable.bsud(408936705);

        foreach (object node in element.ChildNodes)
        {
            XmlElement child = node as XmlElement;
            // A child node that is not an element, such as text or a comment, is skipped, and
            // elements after it are still read.
            if (child == null)
            {
                continue;
            }

            string name = child.Name;
            // Each recognized element creates its node with this shape passed in; the new object
            // is not stored by this method.
            if (name == StringTable.bsud(408469765))
            {
                new ArcSegment(child, this);
            }
            else if (name == StringTable.bsud(408469852))
            {
                new ClipNode(child, this);
            }
            else if (name == StringTable.bsud(408469878))
            {
                new PartSnapshot(child, this);
            }
            else if (name == StringTable.bsud(408469902))
            {
                new ConstantNode(child, this);
            }
            else
            {
                // An unrecognized element throws, and nodes created from earlier elements remain.
                throw new ArgumentException(string.Format(StringTable.bsud(408456638), element.Name, StringTable.bsud(408469714)));
            }
        }
    }

    internal override void AcceptVisitor(IGeometryVisitor visitor)
    {
        // A false result from the first visitor call skips both the children and the closing
        // visitor call.
        if (!visitor.__nb0174e119b8d7edbb35976fc(this))
        {
            return;
        }
        base.AcceptVisitor(visitor);
        visitor.__n84b020774fe26a1d2d1e11f5(this);
    }

    public List<ChildNode> GetChildren()
    {
        // evom() runs before the list is returned.
        evom();
        return fjcv();
    }

    public bool IsClosed()
    {
        return Closed;
    }

    public void SetClosed(bool value)
    {
        Closed = value;
    }

    internal bool IsReversed()
    {
        return Reversed;
    }

    internal void SetReversed(bool value)
    {
        Reversed = value;
    }

    public PointF GetOrigin()
    {
        return Origin;
    }

    public void SetOrigin(PointF value)
    {
        Origin = value;
    }

    public bool IsSmooth()
    {
        return Smooth;
    }

    public void SetSmooth(bool value)
    {
        Smooth = value;
    }

    public ShapeElement Clone()
    {
        return (ShapeElement)__n4e0370979fa1b01ea8f18545(true, evof);
    }

    internal override ICopyable Clone(bool deep, ParameterBox parameters)
    {
        // The copy starts with its own parameters, takes the four settings through CopyFrom, and
        // then receives this shape through fjcw.
        evom();
        ShapeElement copy = new ShapeElement(parameters);
        copy.CopyFrom(this);
        copy.fjcw(this);
        return copy;
    }

    internal override void CopyFrom(ICopyable source)
    {
        // Only the settings are copied, not the children; a source that is not a ShapeElement
        // throws InvalidCastException.
        ShapeElement other = (ShapeElement)source;
        Closed = other.Closed;
        Origin = other.Origin;
        Smooth = other.Smooth;
        Reversed = other.Reversed;
    }
}
