using System;
using System.Xml;

/// <summary>
/// Represents a paint that refers to a brush.
/// </summary>
internal sealed partial class ResourceLink : Paint
{
    /// <param name="document">Document</param>
    /// <param name="brush">Source brush</param>
    internal ResourceLink(PageContext document, Brush brush)
        : base(document)
    {
        // A null brush is rejected here, so after construction the source is never null.
        if (brush == null)
        {
            throw new ArgumentException(string.Format(StringTable.GetString(619090741), StringTable.GetString(619624953), StringTable.GetString(619313783)));
        }
        source = ResolveSource(brush);
    }

    /// <param name="element">Element</param>
    internal override void LoadFromXml(XmlElement element)
    {
        // The source is read before the base loads, so the brush exists when base loading runs.
        source = Brush.Create(document, ElementFactory.GetAttribute(element, StringTable.GetString(619624953), true));
        base.LoadFromXml(element);
    }

    /// <param name="visitor">Visitor</param>
    internal override void Accept(ShapeVisitor visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Gets the source brush.
    /// </summary>
    public Brush GetSource()
    {
        CheckDisposed();
        // Checks the weak reference before the brush is handed out.
        source.CheckWeakReference();
        return source;
    }

    /// <summary>
    /// Sets the source brush.
    /// </summary>
    public void SetSource(Brush brush)
    {
        CheckDisposed();
        brush.CheckWeakReference();
        source = brush;
    }

    internal override void Refresh()
    {
        // Calling the getter runs the disposal and weak-reference checks on the source before the
        // base refresh.
        GetSource();
        base.Refresh();
    }

    /// <summary>
    /// Creates a deep copy of the instance.
    /// </summary>
    /// <returns>The deep copy of the instance.</returns>
    public ResourceLink CloneLink()
    {
        var link = (ResourceLink)Clone(true, document);
        return link;
    }

    /// <param name="isDeepCopy">Indicates the cloning depth.</param>
    /// <param name="doc">The document for the new entity.</param>
    /// <returns>Clone.</returns>
    internal override AnchorBase Clone(bool isDeepCopy, PageContext doc)
    {
        CheckDisposed();

        // The copy is bound to the target document, which may differ from this one.
        var link = new ResourceLink(doc);

        if (isDeepCopy)
        {
            link.CopyDeep(this);
        }
        else
        {
            link.CopyFrom(this);
        }

        // Style settings are copied for both deep and shallow clones.
        link.CopyStyleFrom(this);

        return link;
    }

    internal override void CopyFrom(AnchorBase entity)
    {
        // A shallow copy shares the same brush instance with the source link.
        source = ((ResourceLink)entity).source;
    }

    internal override void CopyDeep(AnchorBase entity)
    {
        var link = (ResourceLink)entity;

        // Plain brushes are cloned, while a linked brush is resolved again through the getter, so
        // it passes the same checks.
        if (!(link.source is LinkedBrush))
        {
            source = link.source.Clone();
        }
        else
        {
            source = ResolveSource(link.GetSource());
        }
    }

    internal override void RetrieveRemoved()
    {
        // The source is assumed non-null here, as the constructor and loader always assign it.
        source.RetrieveRemoved();
        base.RetrieveRemoved();
    }
}
