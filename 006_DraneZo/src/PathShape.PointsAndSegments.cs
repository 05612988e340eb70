/*
 * A path element that owns a collection of points, each point holding its own segment children. It
 * is built empty, from path data text, or from XML, where ParsePath reads either child nodes or a
 * path-data attribute and returns the fill rule. Segment edits always act on the last point, which
 * is created at the origin when the path has none. Paint is kept as a reference in the document's
 * object store. Duplicate copies paint, fill rule and children before re-owning the point
 * collection.
 */
using System;
using System.Drawing;
using System.Xml;

internal sealed partial class PathShape : IElement, IPathContainer, IPathOwner {
    internal PathShape(Document2 document, PointCollection<PositionedElement> points) : base(document) {
        FillState = FillState.Filled;
        this.points = points.CloneFor(this);
    }
    internal PathShape(Document2 document) : base(document) {
        FillState = FillState.Filled;
        points = new PointCollection<PositionedElement>(this);
    }
    internal PathShape(Document2 document, string data) : this(document) {
        fillRule = AttributeReader.ReadPath(document, data, points);
    }
    internal PathShape(XmlNode node, Document2 document) : this(document) {
        fillRule = ParsePath(node, document, points);
    }
    /// <summary>
    /// ReadXml runs after ParsePath and assigns fillRule again from the attribute, replacing the
    /// value ParsePath returned.
    /// </summary>
    internal PathShape(XmlElement element, Document2 document) : this(document) {
        fillRule = ParsePath(element, document, points);
        ReadXml(element);
    }
    internal override void ReadXml(XmlElement element) {
        fillRule = AttributeReader.ReadEnum<FillRule>(element, StringPool.Get(-969231753), false);
        base.ReadXml(element);
    }
    internal override void Accept(ElementVisitor visitor) {
        visitor.EnterPath(this);
        AcceptChildren(visitor);
        AcceptAttached(visitor);
        visitor.LeavePath(this);
    }
    internal override void AcceptChildren(ElementVisitor visitor) {
        base.AcceptChildren(visitor);
    }
    private FillRule ParsePath(XmlElement element, Document2 document, PointCollection<PositionedElement> points) {
        XmlNodeList nodes = element.SelectNodes(StringPool.Get(-969181661), document.GetCurrentEntry().Value.GetXmlContext().GetNamespaceManager());
        // When matching child nodes exist, they define the path. Each one is read, every child is
        // cast to PositionedElement and attached, and the rule is EvenOdd.
        if (nodes.Count > 0) {
            ChildVisitor visitor = new ChildVisitor();
            foreach (XmlNode node in nodes) {
                visitor.ReadChild(this, node);
            }
            foreach (IElement child in Children) {
                ((PositionedElement)child).Attach();
            }
            UpdateOwner();
            return FillRule.EvenOdd;
        }
        // With no child nodes and no data attribute, the path gets a single point at the origin.
        if (!element.HasAttribute(StringPool.Get(-969231862))) {
            points.Add(new PositionedElement(document, default(PointF), false));
            return FillRule.EvenOdd;
        }
        XmlAttribute attribute = element.Attributes[StringPool.Get(-969231862)];
        // An attribute that is present but empty is an error, reported with the parent node's
        // name.
        if (string.IsNullOrEmpty(attribute.Value)) {
            throw new ArgumentException(string.Format(StringPool.Get(-969186808), StringPool.Get(-969231782), element.ParentNode.Name));
        }
        return AttributeReader.ReadPath(document, attribute, points);
    }
    private FillRule ParsePath(XmlNode node, Document2 document, PointCollection<PositionedElement> points) {
        // An element must hold exactly one node matching the pooled query; that node is parsed and
        // also read as this shape's base XML. Any other node must be an XmlAttribute, or the cast
        // throws.
        if (node is XmlElement) {
            if (!node.HasChildNodes) {
                throw new ArgumentException(string.Format(StringPool.Get(-969186808), StringPool.Get(-969231782), node.ParentNode.Name));
            }
            XmlElement element = (XmlElement)node;
            XmlNodeList nodes = element.SelectNodes(StringPool.Get(-969181640), document.GetCurrentEntry().Value.GetXmlContext().GetNamespaceManager());
            if (nodes.Count == 0 || nodes.Count > 1) {
                throw new ArgumentException(string.Format(StringPool.Get(-969186808), StringPool.Get(-969231782), node.ParentNode.Name));
            }
            XmlElement pathElement = (XmlElement)nodes[0];
            FillRule result = ParsePath(pathElement, document, points);
            base.ReadXml(pathElement);
            return result;
        }
        return AttributeReader.ReadPath(document, (XmlAttribute)node, points);
    }
    public FillRule GetFillRule() {
        return fillRule;
    }
    public void SetFillRule(FillRule value) {
        fillRule = value;
    }
    public Mask Paint {
        get {
            Document2 document = Document;
            return document.Objects.Get<Mask>(paintRef);
        }
        set {
            Document2 document = Document;
            // paintRef is passed by reference so the object store can replace it.
            document.Objects.Set(this, ref paintRef, StringPool.Get(-969355803), value);
        }
    }
    public PointCollection<PositionedElement> GetPoints() {
        return points;
    }
    public PositionedElement AddPoint(PositionedElement point) {
        // The count after adding is checked before the collection changes.
        Document.CheckPointCount(points.GetCount() + 1);
        return points.Add(point);
    }
    public PositionedElement InsertPoint(int index, PositionedElement point) {
        Document.CheckPointCount(points.GetCount() + 1);
        return points.Insert(index, point);
    }
    public PositionedElement RemovePoint(PositionedElement point) {
        return points.Remove(point);
    }
    public PositionedElement GetPoint(int index) {
        return points.GetAt(index);
    }
    public PathSegment2 AddSegment(PathSegment2 segment) {
        return GetLastPoint().AppendChild(segment);
    }
    public PathSegment2 InsertSegment(int index, PathSegment2 segment) {
        return GetLastPoint().InsertChild(index, segment);
    }
    public PathSegment2 RemoveSegment(PathSegment2 segment) {
        return GetLastPoint().GetChildren().Remove(segment);
    }
    public PathSegment2 RemoveSegmentAt(int index) {
        PositionedElement point = GetLastPoint();
        return point.GetChildren().Remove(point.GetChildAt(index));
    }
    /// <summary>
    /// Because this adds a point when the path is empty, even RemoveSegment and RemoveSegmentAt on
    /// an empty path leave one point at the origin.
    /// </summary>
    private PositionedElement GetLastPoint() {
        GetPoints().GetCount();
        if (points.GetCount() > 0) {
            return points[points.GetCount() - 1];
        }
        PositionedElement point = new PositionedElement(Document, PointF.Empty, new PointCollection<PathSegment2>(), false);
        points.Add(point);
        return point;
    }
    public PositionedElement this[int index] => GetPoints()[index];
    private void UpdateOwner() {
        PointCollection<PositionedElement> collection = points;
        collection.SetOwner(this);
    }
    public PathShape Clone() {
        return (PathShape)Duplicate(true, Document, null, -1);
    }
    /// <summary>
    /// Order matters here. Paint and fill rule are copied into a fresh empty shape, children are
    /// copied next, and then UpdateOwner sets the copy as owner of its points before it is
    /// detached.
    /// </summary>
    internal override IElement Duplicate(bool deep, Document2 document, IElement parent, int index) {
        PathShape copy = new PathShape(document);
        if (deep) {
            copy.DeepCopyFrom(this);
        }
        else {
            copy.CopyImageFrom(this);
        }
        copy.CopyFileNameFrom(this);
        copy.CopyChildrenFrom(this, true);
        copy.UpdateOwner();
        copy.Parent = null;
        return copy;
    }
    /// <summary>
    /// A shallow copy shares the same Mask object.
    /// </summary>
    internal override void CopyImageFrom(IElement source) {
        Paint = ((PathShape)source).Paint;
    }
    /// <summary>
    /// Only a non-null paint is cloned; otherwise the copy keeps the null paint it started with.
    /// </summary>
    internal override void DeepCopyFrom(IElement source) {
        PathShape other = (PathShape)source;
        if (other.Paint != null) {
            Paint = other.Paint.Clone();
        }
    }
    /// <summary>
    /// Despite its name, this hook copies the fill rule.
    /// </summary>
    internal override void CopyFileNameFrom(IElement source) {
        fillRule = ((PathShape)source).fillRule;
    }
}
