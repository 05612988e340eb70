/*
 * Holds a positioned element: a location, visible, locked and selected flags, and a collection of
 * path segments. Segments are added through the document so it can reserve capacity first, and are
 * read by index or lookup. LoadXml fills the flags and location from XML attributes, and Clone
 * builds a new element in a target document, optionally attaching it to a parent and copying
 * children, state and attributes.
 */
using System.Drawing;
using System.Xml;

internal sealed class PositionedElement : IElement
{
    private PointCollection<PathSegment2> children;
    private bool visible;
    private PointF location;
    private bool locked;
    private bool selected;

    internal PositionedElement(Document2 document, PointF location, PointCollection<PathSegment2> segments, bool visible = false)
        : base(document)
    {
        // Locked starts true; the segments come from CloneFor(this), which ties the collection to
        // this element.
        this.locked = true;
        this.fillState = FillState.Default;
        this.location = location;
        this.visible = visible;
        this.children = segments.CloneFor(this);
    }

    internal PositionedElement(Document2 document, PointF location, bool visible = false)
        : this(document)
    {
        this.location = location;
        this.visible = visible;
    }

    internal PositionedElement(Document2 document)
        : base(document)
    {
        this.locked = true;
        this.fillState = FillState.Default;
        this.children = new PointCollection<PathSegment2>(this);
    }

    internal override void LoadXml(XmlElement element)
    {
        this.visible = AttributeReader.ReadBool(element, StringPool.Get(-969346117), false);
        this.location = AttributeReader.ReadPoint(element, StringPool.Get(-969345239), true);
        string lockedText = AttributeReader.ReadString(element, StringPool.Get(-969186591), false);
        // An absent or empty locked attribute counts as locked; otherwise it is locked only when
        // the text equals one pooled value.
        this.locked = string.IsNullOrEmpty(lockedText) || lockedText == StringPool.Get(-969129741);
    }

    internal override void Accept(ElementVisitor visitor)
    {
        if (visitor.VisitEnter(this))
        {
            base.AcceptChildren(visitor);
            visitor.VisitLeave(this);
        }
    }

    public PointCollection<PathSegment2> GetChildren()
    {
        return this.children;
    }

    public bool IsVisible()
    {
        return this.visible;
    }

    public void SetVisible(bool value)
    {
        this.visible = value;
    }

    internal bool IsSelected()
    {
        return this.selected;
    }

    internal void SetSelected(bool value)
    {
        this.selected = value;
    }

    public PointF GetLocation()
    {
        return this.location;
    }

    public void SetLocation(PointF value)
    {
        this.location = value;
    }

    public bool GetLocked()
    {
        return this.locked;
    }

    public void SetLocked(bool value)
    {
        this.locked = value;
    }

    public PathSegment2 AppendChild(PathSegment2 segment)
    {
        // Room for one more segment is reserved in the document before the add: with 3 children it
        // asks for 4.
        this.document.ReserveSegments(this.children.GetCount() + 1);
        return this.children.Add(segment);
    }

    public PathSegment2 InsertChild(int index, PathSegment2 segment)
    {
        this.document.ReserveSegments(this.children.GetCount() + 1);
        return this.children.Insert(index, segment);
    }

    public PathSegment2 IndexOf(PathSegment2 segment)
    {
        return this.children.Find(segment);
    }

    public PathSegment2 GetChildAt(int index)
    {
        return this.children.GetAt(index);
    }

    public PathSegment2 this[int index]
    {
        get { return this.GetChildren()[index]; }
    }

    internal void Attach()
    {
        this.children.SetOwner(this);
    }

    public PositionedElement Clone()
    {
        return (PositionedElement)this.CreateClone(true, this.document, null, -1);
    }

    internal override IElement Clone(bool isDeep, Document2 doc, IElement parent, int index)
    {
        // The clone joins its parent before anything is copied; index -1 appends, other values
        // insert at that position. Children are copied only for a deep clone, and Attach runs last
        // so the segment collection is owned by the clone.
        PositionedElement clone = new PositionedElement(doc);
        if (parent != null)
        {
            if (index == -1)
                parent.AddChild(clone);
            else
                parent.InsertChild(index, clone);
        }
        if (isDeep)
            clone.CopyChildrenFrom(this);
        clone.CopyState(this);
        clone.CopyAttributes(this, true);
        clone.Attach();
        return clone;
    }

    private void CopyState(PositionedElement source)
    {
        this.visible = source.visible;
        this.location = source.location;
        this.locked = source.locked;
        this.selected = source.selected;
    }
}
