/*
 * Holds a path as an ordered list of CurveShape items, filled from an existing list, from a path
 * string, or from XML. Path text that comes from an attribute is kept as raw data and parsed later
 * by Resolve, which then clears it. Element content is read at once through the two ReadPathData
 * overloads, and each returns the fill rule kept in lastResult. Path edits go to the last curve,
 * which is created if the list is empty. An optional transform is held through pendingSource,
 * which is visited, copied shallowly or deeply when cloning, and released on Cleanup.
 */
using System;

internal sealed partial class ElementBinding2 : NodeCollectionBase<CurveShape>, IResolvable
{
    internal ElementBinding2(PageContext context, System.Collections.Generic.List<CurveShape> curves) : base(context)
    {
        CurveShape current = default;
        // Appends every given curve in list order; the list itself is not kept, only its elements.
        foreach (CurveShape curve in curves)
        {
            current = curve;
            GetItems().Add(current);
        }
    }
    /// <summary>
    /// Parses the string immediately into the item list, with no deferral.
    /// </summary>
    internal ElementBinding2(PageContext context, string data) : this(context) => lastResult = ElementFactory.ParsePath(context, data, GetItems());
    internal ElementBinding2(System.Xml.XmlNode node, PageContext context) : this(context)
    {
        bool isAttribute = node is System.Xml.XmlAttribute;

        // Attribute text is only stored here and is parsed on Resolve; element content is parsed
        // right away.
        if (isAttribute)
        {
            SetRawData(node.Value);
        }
        else
        {
            lastResult = ReadPathData(node, context, GetItems());
        }
    }
    internal ElementBinding2(System.Xml.XmlElement element, PageContext context) : this(context)
    {
        // The same looked-up attribute name is checked here and in ReadPathData, so both agree on
        // where inline path text lives.
        bool hasData = element.HasAttribute(StringTable.GetString(619307706));
        if (hasData)
            SetRawData(element.Attributes[StringTable.GetString(619307706)].Value);
        else lastResult = ReadPathData(element, context, GetItems());
        // Runs in both branches, after the path data has been stored or read.
        ReadXml(element);
    }
    internal override void Resolve()
    {
        // Raw data of null means nothing is pending, so repeated calls after the first parse do
        // nothing.
        bool isResolved = GetRawData() == null;
        if (isResolved)
        {
            return;
        }
        else
        {
            // The parse is wrapped in BeginUpdate/EndUpdate on the page, and raw data is cleared
            // only after the parse returns.
            Page.BeginUpdate();
            lastResult = ElementFactory.ParsePath(Page, GetRawData(), GetItems());
            Page.EndUpdate();
            SetRawData(null);
        }
    }
    internal override void Accept(ShapeVisitor visitor)
    {
        visitor.Enter(this);
        // The transform source is visited between Enter and the base traversal, ahead of the
        // curves.
        Detach(visitor);
        base.Accept(visitor);
        visitor.Leave(this);
    }
    internal override void Detach(ShapeVisitor visitor)
    {
        bool hasSource = pendingSource != null;
        if (hasSource)
            pendingSource.Accept(visitor);
        base.Detach(visitor);
    }
    private FillRule ReadPathData(System.Xml.XmlElement element, PageContext context, System.Collections.Generic.List<CurveShape> curves)
    {
        string query = StringTable.GetString(619090923);
        System.Collections.Generic.KeyValuePair<int, PageLayout> layout = context.GetCurrentLayout();
        System.Xml.XmlNodeList nodes = element.SelectNodes(query, layout.Value.GetDocument().GetNamespaceManager());
        System.Xml.XmlAttribute attribute;
        // There are three outcomes: child nodes matched by the query become CurveShapes owned by
        // this binding; with neither children nor the data attribute, a single curve at (0,0) is
        // added; otherwise the attribute is parsed. The first two cases return EvenOdd.
        bool hasChildren = nodes.Count > 0;

        if (hasChildren)
        {
            foreach (System.Xml.XmlNode child in nodes)
                new CurveShape((System.Xml.XmlElement)child, this);
            return FillRule.EvenOdd;
        }
        else if (!element.HasAttribute(StringTable.GetString(619307706)))
        {
            curves.Add(new CurveShape(context, new System.Drawing.PointF(0f, 0f), false));
            return FillRule.EvenOdd;
        }
        else
        {
            attribute = element.Attributes[StringTable.GetString(619307706)];
            // A present but null or empty attribute is rejected, with the parent node's name in
            // the message.
            if (string.IsNullOrEmpty(attribute.Value))
                throw new System.ArgumentException(string.Format(StringTable.GetString(619109963), StringTable.GetString(619307722), element.ParentNode.Name));
            return ElementFactory.ParsePath(context, attribute, curves);
        }
    }
    private FillRule ReadPathData(System.Xml.XmlNode node, PageContext context, System.Collections.Generic.List<CurveShape> curves)
    {
        // Any node that is not an element is cast to an attribute and parsed directly.
        bool isAttribute = !(node is System.Xml.XmlElement);

        if (isAttribute)
        {
            return ElementFactory.ParsePath(context, (System.Xml.XmlAttribute)node, curves);
        }

        System.Xml.XmlNodeList children;
        System.Xml.XmlElement child;
        bool isEmpty = !node.HasChildNodes;
        if (isEmpty)
            throw new System.ArgumentException(string.Format(StringTable.GetString(619109963), StringTable.GetString(619307722), node.ParentNode.Name));
        children = ((System.Xml.XmlElement)node).SelectNodes(StringTable.GetString(619090930), context.GetCurrentLayout().Value.GetDocument().GetNamespaceManager());
        // The element must match exactly one child for the query; zero or two or more matches
        // throw.
        if (children.Count == 0 || children.Count > 1)
            throw new System.ArgumentException(string.Format(StringTable.GetString(619109963), StringTable.GetString(619307722), node.ParentNode.Name));
        child = (System.Xml.XmlElement)children[0];
        // Because child is typed XmlElement, this calls the element overload rather than recursing
        // into this one.
        FillRule rule = ReadPathData(child, context, curves);
        ReadXml(child);
        return rule;
    }
    public FillRule GetResult()
    {
        // This does not resolve first, so while raw data is pending it returns the value from
        // before that text is parsed.
        FillRule result = lastResult;
        return result;
    }
    public void SetResult(FillRule value) => lastResult = value;
    public TransformMatrix Transform
    {
        set
        {
            DocumentStore store = Page.Store;
            // pendingSource is passed by ref, so the store may replace the field with a new
            // reference.
            store.SetReference<TransformMatrix>(this, ref pendingSource, StringTable.GetString(619313768), value);
        }
    }
    public System.Collections.Generic.List<CurveShape> GetAnchors()
    {
        // Returns the live list, so changes made by callers affect this binding directly.
        EnsureResolved();
        System.Collections.Generic.List<CurveShape> items = GetItems();
        return items;
    }
    public PathResult AddPath(PathResult path)
    {
        PathResult result = GetLastCurve().AddPath(path);
        return result;
    }
    public PathResult InsertPath(int index, PathResult path)
    {
        PathResult result = GetLastCurve().InsertPath(index, path);
        return result;
    }
    public PathResult RemovePath(PathResult path)
    {
        PathResult result = GetLastCurve().RemovePath(path);
        return result;
    }
    public PathResult RemovePathAt(int index)
    {
        PathResult result = GetLastCurve().RemovePathAt(index);
        return result;
    }
    private CurveShape GetLastCurve()
    {
        EnsureResolved();
        bool hasCurves = GetItems().Count > 0;

        if (hasCurves)
        {
            // Returns the last curve. For example, with three curves the edit goes to index 2.
            return GetItems()[GetItems().Count - 1];
        }
        else
        {
            // An empty collection gets a new curve at the origin, so path edits always have a
            // target.
            CurveShape curve = new CurveShape(Page, System.Drawing.PointF.Empty, false);
            GetItems().Add(curve);
            return curve;
        }
    }
    public ElementBinding2 Clone()
    {
        // A deep copy within the same page.
        ElementBinding2 copy = (ElementBinding2)Copy(true, Page);
        return copy;
    }
    internal override AnchorBase CloneWithContext(bool deep, PageContext context)
    {
        EnsureResolved();
        ElementBinding2 copy = new ElementBinding2(context);

        // A deep clone gets its own copy of the transform; a shallow one shares the same transform
        // object.
        if (deep)
        {
            copy.CopyHandlerFrom(this);
        }
        else
        {
            copy.CopyValueFrom(this);
        }
        // State (fill rule and raw data) and items are copied after the transform, whichever
        // branch ran.
        copy.CopyStateFrom(this);
        copy.CopyItemsFrom(this);
        return copy;
    }
    internal override void CopyValueFrom(AnchorBase other)
    {
        ElementBinding2 source = (ElementBinding2)other;
        // A null source reference clears this binding's transform through the setter.
        Transform = source.pendingSource == null ? null : source.pendingSource.GetValue();
    }
    internal override void CopyHandlerFrom(AnchorBase other)
    {
        ElementBinding2 source = (ElementBinding2)other;

        // When the source has no transform value, this binding's transform is left unchanged.
        bool hasTransform = source.pendingSource != null && source.pendingSource.GetValue() != null;
        if (hasTransform)
            Transform = source.pendingSource.GetValue().Clone();
    }
    internal override void CopyStateFrom(AnchorBase other)
    {
        lastResult = ((ElementBinding2)other).lastResult;
        SetRawData(other.GetRawData());
    }
    internal override void Cleanup()
    {
        bool hasSource = pendingSource != null;
        // The transform reference is released before the base cleanup runs.
        if (hasSource)
            pendingSource.Release();
        base.Cleanup();
    }
}
