/*
 * Represents a path geometry as a list of ShapeElement figures, a fill rule and an optional fill
 * brush. The constructors fill the figure list from a given list, from path data text or from XML;
 * the XML constructors parse the fill rule, which appends figures, before reading anything else.
 * Visitors see the brush, then the figures and base content, between BeginVisit and EndVisit.
 * Point, segment and bounds queries all go to the last figure, and cloning copies the brush, then
 * the fill rule, then the items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Aspose.Page.XPS.XpsModel;

internal sealed partial class PathGeometry : ContainerBase<ShapeElement>, IGeometryNode
{
    /// <summary>
    /// Figures are added in list order, and the fill rule keeps its field default because this
    /// constructor never sets it.
    /// </summary>
    internal PathGeometry(ParameterBox box, List<ShapeElement> figures) : base(box)
    {
        foreach (ShapeElement figure in figures)
        {
            GetItems().Add(figure);
        }
    }

    internal PathGeometry(ParameterBox box, string data) : this(box)
    {
        // The parser both returns the rule and appends the figures it reads from the data text to
        // the item list.
        fillRule = FillRuleParser.Parse(box, data, GetItems());
    }

    internal PathGeometry(XmlNode node, ParameterBox box) : this(box)
    {
        fillRule = ParseFillRule(node, box, GetItems());
    }

    internal PathGeometry(XmlElement element, ParameterBox box) : this(box)
    {
        fillRule = ParseFillRule(element, box, GetItems());
        // Runs after fill-rule parsing, so the figures that parsing appended are already in the
        // list when the rest of the element loads.
        LoadFromXml(element);
    }

    internal override void Accept(IGeometryVisitor visitor)
    {
        visitor.BeginVisit(this);
        VisitChildren(visitor);
        base.Accept(visitor);
        visitor.EndVisit(this);
    }

    internal override void VisitChildren(IGeometryVisitor visitor)
    {
        // A null brush is skipped, so visitors only see figures for a geometry without a fill.
        if (fillBrush != null)
        {
            fillBrush.Accept(visitor);
        }
        base.VisitChildren(visitor);
    }

    /// <summary>
    /// Checked in order: matching figure child nodes each become a ShapeElement built with this
    /// geometry and give EvenOdd. With no children and no attribute, one figure at (0, 0) is added
    /// and EvenOdd is returned. An empty attribute value throws ArgumentException naming the parent
    /// element. Otherwise the attribute text is parsed.
    /// </summary>
    private XpsFillRule ParseFillRule(XmlElement element, ParameterBox box, List<ShapeElement> figures)
    {
        KeyValuePair<int, AssemblyNode> entry = box.GetCurrentEntry();
        XmlNodeList figureNodes = element.SelectNodes(StringTable.Get(408456674), entry.Value.GetDocument().GetNamespaceManager());
        if (figureNodes.Count > 0)
        {
            foreach (object figureNode in figureNodes)
            {
                new ShapeElement((XmlElement)figureNode, this);
            }
            return XpsFillRule.EvenOdd;
        }
        if (!element.HasAttribute(StringTable.Get(408546017)))
        {
            figures.Add(new ShapeElement(box, new PointF(0f, 0f), false));
            return XpsFillRule.EvenOdd;
        }
        XmlAttribute attribute = element.Attributes[StringTable.Get(408546017)];
        if (string.IsNullOrEmpty(attribute.Value))
        {
            throw new ArgumentException(string.Format(StringTable.Get(408469935), StringTable.Get(408545969), element.ParentNode.Name));
        }
        return FillRuleParser.Parse(box, attribute, figures);
    }

    private XpsFillRule ParseFillRule(XmlNode node, ParameterBox box, List<ShapeElement> figures)
    {
        // An element must have children and exactly one matching geometry node, or an
        // ArgumentException is thrown. A match count of 0 or 2 fails the same way.
        if (node is XmlElement)
        {
            if (!node.HasChildNodes)
            {
                throw new ArgumentException(string.Format(StringTable.Get(408469935), StringTable.Get(408545969), node.ParentNode.Name));
            }
            XmlElement element = (XmlElement)node;
            KeyValuePair<int, AssemblyNode> entry = box.GetCurrentEntry();
            XmlNodeList geometryNodes = element.SelectNodes(StringTable.Get(408456701), entry.Value.GetDocument().GetNamespaceManager());
            if (geometryNodes.Count == 0 || geometryNodes.Count > 1)
            {
                throw new ArgumentException(string.Format(StringTable.Get(408469935), StringTable.Get(408545969), node.ParentNode.Name));
            }
            XmlElement geometryElement = (XmlElement)geometryNodes[0];
            XpsFillRule result = ParseFillRule(geometryElement, box, figures);
            LoadFromXml(geometryElement);
            return result;
        }
        // Any node that is not an element is cast to XmlAttribute, so any other node type raises
        // InvalidCastException.
        return FillRuleParser.Parse(box, (XmlAttribute)node, figures);
    }

    public XpsFillRule GetFillRule()
    {
        return fillRule;
    }

    public void SetFillRule(XpsFillRule value)
    {
        fillRule = value;
    }

    public void SetFillBrush(AttributeNode value)
    {
        // The field is passed by ref so the resource manager can replace it together with its
        // registration.
        Context.Resources.SetResource<AttributeNode>(this, ref fillBrush, StringTable.Get(408548082), value);
    }

    public List<ShapeElement> GetFigures()
    {
        // The returned list is the live item list, not a copy, so changes to it change this
        // geometry.
        EnsureLoaded();
        return GetItems();
    }

    public ChildNode GetBounds(ChildNode node)
    {
        return GetLastFigure().GetBounds(node);
    }

    public ChildNode GetPointAt(int index, ChildNode node)
    {
        return GetLastFigure().GetPointAt(index, node);
    }

    public ChildNode GetSegmentBounds(ChildNode node)
    {
        return GetLastFigure().GetSegmentBounds(node);
    }

    public ChildNode GetSegmentAt(int index)
    {
        return GetLastFigure().GetSegmentAt(index);
    }

    private ShapeElement GetLastFigure()
    {
        EnsureLoaded();
        if (GetItems().Count > 0)
        {
            return GetItems()[GetItems().Count - 1];
        }
        // Creating and storing an empty figure here means later queries on an empty geometry reuse
        // that same figure.
        ShapeElement figure = new ShapeElement(Context, PointF.Empty, false);
        GetItems().Add(figure);
        return figure;
    }

    public PathGeometry CloneGeometry()
    {
        return (PathGeometry)CreateClone(true, Context);
    }

    internal override ICopyable Clone(bool deep, ParameterBox box)
    {
        EnsureLoaded();
        PathGeometry copy = new PathGeometry(box);
        // A deep copy clones the brush only when one is set. A shallow copy passes the source
        // brush, possibly null, straight to SetFillBrush.
        if (deep)
        {
            copy.CopyBrushFromIfSet(this);
        }
        else
        {
            copy.CopyBrushFrom(this);
        }
        copy.CopyFillRuleFrom(this);
        copy.CopyItemsFrom(this);
        return copy;
    }

    internal override void CopyBrushFrom(ICopyable source)
    {
        PathGeometry geometry = (PathGeometry)source;
        SetFillBrush(geometry.GetFillBrush());
    }

    internal override void CopyBrushFromIfSet(ICopyable source)
    {
        PathGeometry geometry = (PathGeometry)source;
        if (geometry.GetFillBrush() != null)
        {
            SetFillBrush(geometry.GetFillBrush().CloneAttribute());
        }
    }

    internal override void CopyFillRuleFrom(ICopyable source)
    {
        fillRule = ((PathGeometry)source).fillRule;
    }

    internal override void ReleaseResources()
    {
        if (fillBrush != null)
        {
            // The brush is released before base resources are released.
            fillBrush.Release();
        }
        base.ReleaseResources();
    }
}
