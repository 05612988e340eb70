internal sealed partial class FrameNode : ElementContainer<DrawingElement>
{
    /// <summary>
    /// Enabled starts true, and each item is added to the child collection in list order.
    /// </summary>
    internal FrameNode(PageContext context, System.Drawing.PointF position, System.Collections.Generic.List<DrawingElement> items, bool hidden = false) : base(context)
    {
        this.enabled = true;
        this.position = position;
        this.hidden = hidden;
        foreach (DrawingElement item in items)
        {
            (this.GetChildren()).Add(item);
        }
    }

    /// <summary>
    /// Chaining to the context-only constructor makes enabled true before position and hidden are
    /// set; no children are added.
    /// </summary>
    internal FrameNode(PageContext context, System.Drawing.PointF position, bool hidden = false) : this(context)
    {
        this.position = position;
        this.hidden = hidden;
    }

    internal FrameNode(PageContext context) : base(context)
    {
        this.enabled = true;
    }

    /// <summary>
    /// Hidden defaults to false when absent, and the position is read with its flag set to true.
    /// </summary>
    internal override void LoadFromXml(System.Xml.XmlElement element)
    {
        this.hidden = Logger.ReadBool(element, LiteralResolver.Resolve(-1746092842), false);
        this.position = Logger.ReadPoint(element, LiteralResolver.Resolve(-1746055725), true);
        string enabledText = Logger.ReadString(element, LiteralResolver.Resolve(-1746092887), false);
        // Enabled is true when the attribute is missing or empty or equals one resolved literal;
        // any other text makes it false.
        this.enabled = string.IsNullOrEmpty(enabledText) || enabledText == LiteralResolver.Resolve(-1746175324);
        // Each child element is built by the class its name selects, with this frame passed as the
        // second argument; the loop keeps no reference to the new object.
        foreach (object node in element.ChildNodes)
        {
            System.Xml.XmlElement child = (node) as System.Xml.XmlElement;
            // A non-element child, such as a comment or text node, is skipped and loading
            // continues with later siblings.
            if (child == null)
                continue;

            string childName = child.Name;
            if ((childName) == LiteralResolver.Resolve(-1746092872))
            {
                new ShapeElement(child, this);
            }
            else if ((childName) == LiteralResolver.Resolve(-1746092989))
            {
                new LineElement(child, this);
            }
            else if ((childName) == LiteralResolver.Resolve(-1746093011))
            {
                new TextElement(child, this);
            }
            else if ((childName) == LiteralResolver.Resolve(-1746093003))
            {
                new ImageElement(child, this);
            }
            else
            {
                // An unrecognized child name stops the load, and the message is formatted with the
                // parent element's name rather than the child's.
                throw new System.ArgumentException(string.Format(LiteralResolver.Resolve(-1746110454), element.Name, LiteralResolver.Resolve(-1746092855)));
            }
        }
    }

    internal override void Accept(NodeVisitor visitor)
    {
        // When BeginVisit returns false, the children are not visited and EndVisit is not called.
        if (!visitor.BeginVisit(this))
            return;

        base.Accept(visitor);
        visitor.EndVisit(this);
    }

    public System.Collections.Generic.List<DrawingElement> GetItems()
    {
        // EnsureLoaded runs first, and the list from GetChildren is returned directly.
        this.EnsureLoaded();
        return this.GetChildren();
    }

    public bool GetHidden()
    {
        return this.hidden;
    }

    public void SetHidden(bool value)
        => (this.hidden) = value;

    internal bool GetSelected()
    {
        return this.selected;
    }

    internal void SetSelected(bool value)
        => (this.selected) = value;

    public System.Drawing.PointF GetPosition()
    {
        return this.position;
    }

    public void SetPosition(System.Drawing.PointF value)
        => (this.position) = value;

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
        => (this.enabled) = value;

    public FrameNode Duplicate()
    {
        // Always asks for a deep copy in this frame's own context.
        return (FrameNode)this.CloneWith(true, this.context);
    }

    /// <summary>
    /// The copy is built in the given context and always goes through CopyChildrenFrom, whatever
    /// deep is.
    /// </summary>
    internal override CopyableBase Duplicate(bool deep, PageContext context)
    {
        this.EnsureLoaded();
        FrameNode copy = new FrameNode(context);
        copy.CopyFrom(this);
        copy.CopyChildrenFrom(this);
        return (copy);
    }

    internal override void CopyFrom(CopyableBase source)
    {
        // The cast throws InvalidCastException for a source that is not a FrameNode; only the four
        // state fields are copied here, and children are handled separately.
        FrameNode other = (FrameNode)source;
        (this.hidden) = other.hidden;
        (this.position) = other.position;
        (this.enabled) = other.enabled;
        (this.selected) = other.selected;
    }
}
