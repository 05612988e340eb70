/*
 * Holds an annotation's hidden, auto, internal and origin settings alongside the item list kept by
 * AnnotationBase, and fills them from an XML element. LoadXml reads the attributes first, then
 * hands each recognized child element, together with this annotation, to a constructor chosen by
 * the element's name. Accept lets a visitor walk the annotation. GetItems and Clone call
 * EnsureLoaded before they touch the item list. Clone builds a new annotation through the
 * one-argument constructor, copies the four settings with CopyFrom and then copies the items with
 * CopyItemsFrom.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class Annotation : AnnotationBase<AnnotationItem>
{
    /// <summary>
    /// Copies the given items into the item list in their order; the list passed in is not itself
    /// stored.
    /// </summary>
    internal Annotation(AnnotationParent parent, PointF origin, List<AnnotationItem> items, bool hidden = false) : base(parent)
    {
        this.isHidden = false;
        this.isAuto = true;
        this.isInternal = false;
        this.origin = origin;
        this.isHidden = hidden;
        foreach (AnnotationItem current in items)
        {
            this.GetItemList().Add(current);
        }
    }

    /// <summary>
    /// Chains to the one-argument constructor for the defaults, so isAuto starts true and
    /// isInternal false, then sets origin and hidden.
    /// </summary>
    internal Annotation(AnnotationParent parent, PointF origin, bool hidden = false) : this(parent)
    {
        this.origin = origin;
        this.isHidden = hidden;
    }

    internal Annotation(AnnotationParent parent) : base(parent)
    {
        this.isHidden = false;
        this.isAuto = true;
        this.isInternal = false;
    }

    internal override void LoadXml(XmlElement element)
    {
        // A missing hidden attribute reads as false.
        this.isHidden = XmlAttributes.ReadBool(element, StringTable.Get(243567599), false);
        this.origin = XmlAttributes.ReadPoint(element, StringTable.Get(243566681), true);
        string text = XmlAttributes.ReadString(element, StringTable.Get(243763407), false);
        // Auto is on when the attribute is absent or empty. Otherwise it is on only when the
        // attribute equals one table string, so any other value turns it off.
        this.isAuto = (string.IsNullOrEmpty(text) || text == StringTable.Get(243300782));
        foreach (XmlNode item in element.ChildNodes)
        {
            XmlElement xmlElement = item as XmlElement;
            if (xmlElement == null)
            {
                // Children that are not elements are skipped.
                continue;
            }
            string name = xmlElement.Name;
            // The created objects are not stored here; each constructor receives this annotation
            // as well as the element.
            if (name == StringTable.Get(243763422))
            {
                new StyleLoader(xmlElement, this);
                continue;
            }
            if (name == StringTable.Get(243763349))
            {
                new ClonableNode(xmlElement, this);
                continue;
            }
            if (name == StringTable.Get(243763391))
            {
                new SceneNode(xmlElement, this);
                continue;
            }
            if (name == StringTable.Get(243763527))
            {
                new CloneableElement(xmlElement, this);
                continue;
            }
            // Any other element name stops loading with an ArgumentException, and the settings and
            // children read so far stay in place.
            throw new System.ArgumentException(string.Format(StringTable.Get(243777371), element.Name, StringTable.Get(243567582)));
        }
    }

    internal override void Accept(IVisitor visitor)
    {
        // When Enter returns false, the items are not visited and Leave is not called.
        if (!visitor.Enter(this))
        {
            return;
        }
        base.Accept(visitor);
        visitor.Leave(this);
    }

    public List<AnnotationItem> GetItems()
    {
        this.EnsureLoaded();
        return this.GetItemList();
    }

    public bool IsHidden()
    {
        return this.isHidden;
    }

    public void SetHidden(bool value)
    {
        this.isHidden = value;
    }

    internal bool IsInternal()
    {
        return this.isInternal;
    }

    internal void SetInternal(bool value)
    {
        this.isInternal = value;
    }

    public PointF GetOrigin()
    {
        return this.origin;
    }

    public void SetOrigin(PointF value)
    {
        this.origin = value;
    }

    public bool IsAuto()
    {
        return this.isAuto;
    }

    public void SetAuto(bool value)
    {
        this.isAuto = value;
    }

    public Annotation Clone()
    {
        // Makes a deep copy under the same owner as this annotation.
        return (Annotation)this.Clone(true, this.owner);
    }

    internal override CopyableItem Clone(bool deep, AnnotationParent parent)
    {
        this.EnsureLoaded();
        // The one-argument constructor starts the copy empty with default flags, which the next
        // two calls overwrite.
        Annotation copy = new Annotation(parent);
        copy.CopyFrom(this);
        copy.CopyItemsFrom(this);
        return copy;
    }

    internal override void CopyFrom(CopyableItem item)
    {
        // Throws InvalidCastException if the item is not an Annotation. Only the four settings are
        // copied here; items are copied separately by CopyItemsFrom.
        Annotation source = (Annotation)item;
        this.isHidden = source.isHidden;
        this.origin = source.origin;
        this.isAuto = source.isAuto;
        this.isInternal = source.isInternal;
    }
}
