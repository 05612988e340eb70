/*
 * Holds ChildItem entries together with an origin point and closed, visible and hidden flags.
 * Items come from the constructors, from XML child elements handed to one of four loaders, or from
 * CopyItemsFrom during copying. Accept lets a visitor skip the whole subtree. CopyFrom copies only
 * the four fields, and CreateCopy copies the items separately.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

internal sealed partial class PointElement : ContainerBase<ChildItem>
{

    /// <summary>
    /// The flags are first reset to their defaults, then origin and closed are set from the
    /// arguments; the given children are appended in order to the item list, which does not keep
    /// the caller's list itself.
    /// </summary>
    internal PointElement(Document a, System.Drawing.PointF b, System.Collections.Generic.List<ChildItem> c, bool d = false) : base(a)
    {
        closed = false;
        visible = true;
        hidden = false;
        origin = b;
        closed = d;
        foreach (ChildItem f in c)
        {
            GetItems().Add(f);
        }
    }

    /// <summary>
    /// Chains to the document-only constructor for the default flags, then sets origin and closed.
    /// </summary>
    internal PointElement(Document a, System.Drawing.PointF b, bool c = false) : this(a)
    {
        origin = b;
        closed = c;
    }

    internal PointElement(Document a) : base(a)
    {
        closed = false;
        visible = true;
        hidden = false;
    }

    internal override void LoadFromXml(System.Xml.XmlElement a)
    {
        closed = XmlHelper.ReadBool(a, StringTable.Lookup(-1427701699), false);
        origin = XmlHelper.ReadPoint(a, StringTable.Lookup(-1427627051), true);
        System.Xml.XmlElement b;
        string c;
        string e = XmlHelper.ReadString(a, StringTable.Lookup(-1427701716), false);
        // visible is true when the attribute is missing or empty or equals one particular value;
        // any other value makes the element not visible.
        visible = string.IsNullOrEmpty(e) || e == StringTable.Lookup(-1427143177);
        System.Xml.XmlNodeList g = a.ChildNodes;
        foreach (System.Xml.XmlNode h in g)
        {
            b = h as System.Xml.XmlElement;
            // A non-element child node is skipped, and later elements are still loaded.
            if (b == null)
            {
                continue;
            }
            string j = b.Name;
            c = j;
            // Each recognised child element goes to a loader constructed with this element as its
            // parent; this method does not store the objects it creates.
            if (c == StringTable.Lookup(-1427701677))
            {
                new GroupLoader(b, this);
            }
            else if (c == StringTable.Lookup(-1427701622))
            {
                new ShapeElement(b, this);
            }
            else if (c == StringTable.Lookup(-1427701600))
            {
                new TextLoader(b, this);
            }
            else if (c == StringTable.Lookup(-1427701544))
            {
                new PathLoader(b, this);
            }
            else
            {
                // An unrecognised element name stops loading with ArgumentException, and children
                // handled before it are not undone here.
                throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427682217), a.Name, StringTable.Lookup(-1427701748)));
            }
        }
    }

    internal override void Accept(IVisitor a)
    {
        // If VisitPointStart returns false, neither the children nor VisitPointEnd are visited.
        if (!a.VisitPointStart(this))
        {
            return;
        }
        base.Accept(a);
        a.VisitPointEnd(this);
    }

    public System.Collections.Generic.List<ChildItem> GetChildren()
    {
        // Resolution runs first, then the live item list is returned, so a caller's edits change
        // this element.
        EnsureResolved();
        System.Collections.Generic.List<ChildItem> a = GetItems();
        return a;
    }

    public bool GetClosed()
    {
        bool a = closed;
        return a;
    }

    public void SetClosed(bool a)
    {
        closed = a;
    }

    /// <summary>
    /// hidden is not read from XML; it changes only through the constructors, SetHidden and
    /// CopyFrom.
    /// </summary>
    internal bool GetHidden()
    {
        bool a = hidden;
        return a;
    }

    internal void SetHidden(bool a)
    {
        hidden = a;
    }

    public System.Drawing.PointF GetOrigin()
    {
        System.Drawing.PointF a = origin;
        return a;
    }

    public void SetOrigin(System.Drawing.PointF a)
    {
        origin = a;
    }

    public bool GetVisible()
    {
        bool a = visible;
        return a;
    }

    public void SetVisible(bool a)
    {
        visible = a;
    }

    /// <summary>
    /// Returns clone of this instance.
    /// </summary>
    public PointElement Clone()
    {
        PointElement a = (PointElement)CreateCopy(true, OwnerDocument);
        return a;
    }

    internal override IElement CreateCopy(bool a, Document b)
    {
        // The deep flag is not consulted: fields always come from CopyFrom and items always from
        // CopyItemsFrom.
        EnsureResolved();
        PointElement c = new PointElement(b);
        c.CopyFrom(this);
        c.CopyItemsFrom(this);
        IElement d = c;
        return d;
    }

    internal override void CopyFrom(IElement a)
    {
        // Only these four fields are copied, and no base state is passed on from here.
        PointElement b = (PointElement)a;
        closed = b.closed;
        origin = b.origin;
        visible = b.visible;
        hidden = b.hidden;
    }
}
