/*
 * Holds the figures of an XPS path together with its fill rule and fill resource. The constructors
 * fill the figure list from a list, from path-data text through XmlHelper.atpw, or from XML
 * through ParseFigures, and ReadXml reads the fill-rule and resource attributes. Visiting, cloning
 * and release handle fillResource alongside the base class. Point edits always act on the last
 * figure, and an open one is created first when the list is empty.
 */
using Aspose.Page.XPS.XpsModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class PathElement : FigureList<PathFigure>, IPathContainer
{
    internal PathElement(Document2 document, List<PathFigure> paths) : base(document)
    {
        foreach (PathFigure path in paths)
        {
            cjdb().Add(path);
        }
    }

    internal PathElement(Document2 document, string data) : this(document)
    {
        // atpw parses the text into the figure list and returns the fill rule.
        fillRule = XmlHelper.atpw(document, data, cjdb());
    }

    internal PathElement(XmlNode xmlNode, Document2 texState) : this(texState)
    {
        fillRule = ParseFigures(xmlNode, texState, cjdb());
    }

    internal PathElement(XmlElement xmlElement, Document2 document) : this(document)
    {
        fillRule = ParseFigures(xmlElement, document, cjdb());
        // ReadXml assigns fillRule again from the attribute that XmlHelper.atps reads, so it
        // replaces the value ParseFigures returned.
        ReadXml(xmlElement);
    }

    internal override void ReadXml(XmlElement xmlElement)
    {
        // The attribute is optional. The resource reference uses the same StringTable name as the
        // FillResource setter.
        fillRule = XmlHelper.atps<XpsFillRule>(xmlElement, StringTable.ypf(1421895237), required: false);
        gabv.fedy.bmdm<ResourceReference>(this, xmlElement, ref fillResource, StringTable.ypf(1422009952));
    }

    internal override void Accept(IShapeVisitor visitor)
    {
        // aupc and aupd bracket the visit, and the fill resource is visited before the base visit.
        visitor.aupc(this);
        AcceptResource(visitor);
        base.Accept(visitor);
        visitor.aupd(this);
    }

    internal override void AcceptResource(IShapeVisitor visitor)
    {
        fillResource?.dnbk(visitor);
        base.AcceptResource(visitor);
    }

    private XpsFillRule ParseFigures(XmlElement xmlElement, Document2 document,
        List<PathFigure> list)
    {
        // SelectNodes uses the namespace manager obtained from
        // document.fefz().Value.awxd().akwz().
        XmlNodeList xmlNodeList = xmlElement.SelectNodes(StringTable.ypf(1421976901), document.fefz().Value.awxd()
            .akwz());
        if (xmlNodeList.Count > 0)
        {
            foreach (object item in xmlNodeList)
            {
                // Each matched child becomes a PathFigure constructed with this element. list
                // itself is not touched on this branch.
                new PathFigure((XmlElement)item, this);
            }

            return XpsFillRule.EvenOdd;
        }

        // When there are no child figures and no data attribute, the path gets one open figure at
        // (0, 0).
        if (!xmlElement.HasAttribute(StringTable.ypf(1421895584)))
        {
            list.Add(new PathFigure(document, new PointF(0f, 0f), close: false));
            return XpsFillRule.EvenOdd;
        }

        XmlAttribute xmlAttribute = xmlElement.Attributes[StringTable.ypf(1421895584)];
        // An attribute that is present but empty throws ArgumentException naming the parent node.
        if (string.IsNullOrEmpty(xmlAttribute.Value))
        {
            throw new ArgumentException(string.Format(StringTable.ypf(1421981643),
                StringTable.ypf(1421895280), xmlElement.ParentNode.Name));
        }

        return XmlHelper.atpw(document, xmlAttribute, list);
    }

    private XpsFillRule ParseFigures(XmlNode xmlNode, Document2 document,
        List<PathFigure> list)
    {
        if (xmlNode is XmlElement xmlElement)
        {
            // An element with no children at all throws.
            if (!xmlNode.HasChildNodes)
            {
                throw new ArgumentException(string.Format(StringTable.ypf(1421981643),
                    StringTable.ypf(1421895280), xmlNode.ParentNode.Name));
            }

            XmlNodeList xmlNodeList = xmlElement.SelectNodes(StringTable.ypf(1421976926),
                document.fefz().Value.awxd().akwz());
            // The element must match exactly one child, so both zero matches and several matches
            // throw.
            if (xmlNodeList.Count == 0 || xmlNodeList.Count > 1)
            {
                throw new ArgumentException(string.Format(StringTable.ypf(1421981643),
                    StringTable.ypf(1421895280), xmlNode.ParentNode.Name));
            }

            XmlElement xmlElement2 = (XmlElement)xmlNodeList[0];
            // The child is parsed into list, ReadXml reads the child's attributes, and the
            // fillRule left by ReadXml is returned.
            XpsFillRule result = ParseFigures(xmlElement2, document, list);
            ReadXml(xmlElement2);
            return fillRule;
        }

        // Any node that is not an element must be an XmlAttribute, or the cast throws
        // InvalidCastException.
        return XmlHelper.atpw(document, (XmlAttribute)xmlNode, list);
    }

    public XpsFillRule GetFillRule()
    {
        return fillRule;
    }

    public void SetFillRule(XpsFillRule value)
    {
        fillRule = value;
    }

    public ResourceReference FillResource
    {
        get
        {
            // Both accessors go through gabv.fedy. The setter passes this element and the
            // attribute name so bmdp can update fillResource by ref.
            return gabv.fedy.bmdn<ResourceReference>(fillResource);
        }
        set
        {
            gabv.fedy.bmdp<ResourceReference>(this, ref fillResource,
                StringTable.ypf(1422009952), value);
        }
    }

    public List<PathFigure> GetFigures()
    {
        // gacd() runs before the list is handed out.
        gacd();
        return cjdb();
    }

    public PathPoint AppendPoint(PathPoint point)
    {
        return GetCurrentFigure().cjdd(point);
    }

    public PathPoint InsertPoint(int index, PathPoint point)
    {
        return GetCurrentFigure().cjdf(index, point);
    }

    public PathPoint RemovePoint(PathPoint point)
    {
        return GetCurrentFigure().cjde(point);
    }

    public PathPoint GetPoint(int index)
    {
        return GetCurrentFigure().cjdg(index);
    }

    /// <summary>
    /// Every point method relies on this. On an empty path, an open figure at PointF.Empty (0, 0)
    /// is appended first and then used.
    /// </summary>
    private PathFigure GetCurrentFigure()
    {
        gacd();
        if (cjdb().Count > 0)
        {
            return cjdb()[cjdb().Count - 1];
        }

        PathFigure figure = new PathFigure(gabv, PointF.Empty, close: false);
        cjdb().Add(figure);
        return figure;
    }

    public PathElement Clone()
    {
        return (PathElement)acjz(fnex: true, gabv);
    }

    internal override ExpressionVisitor Clone(bool deep, Document2 texState)
    {
        gacd();
        PathElement clone = new PathElement(texState);
        // The resource is copied before CopyFrom copies the fill rule and cjdc runs. Deep copies
        // go through ggfj, and shallow copies assign the same reference through the setter.
        if (deep)
        {
            clone.CopyResourceDeepFrom(this);
        }
        else
        {
            clone.CopyResourceFrom(this);
        }

        clone.CopyFrom(this);
        clone.cjdc(this);
        // gaby is cleared on the copy only.
        clone.gaby = null;
        return clone;
    }

    internal override void CopyResourceFrom(ExpressionVisitor source)
    {
        PathElement other = (PathElement)source;
        // The copy goes through the property, so bmdn runs on the source and bmdp runs on this
        // element.
        FillResource = other.FillResource;
    }

    internal override void CopyResourceDeepFrom(ExpressionVisitor source)
    {
        PathElement other = (PathElement)source;
        // A null source resource leaves the clone's FillResource as it was.
        if (other.FillResource != null)
        {
            FillResource = other.FillResource.ggfj();
        }
    }

    internal override void CopyFrom(ExpressionVisitor source)
    {
        fillRule = ((PathElement)source).fillRule;
    }

    internal override void Release()
    {
        // The resource is released through dnbm before base.Release runs.
        fillResource?.dnbm();
        base.Release();
    }
}
