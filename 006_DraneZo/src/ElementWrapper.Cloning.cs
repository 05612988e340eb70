internal sealed partial class ElementWrapper : ElementBase
{
    internal override void Accept(ElementVisitor visitor)
    {
        visitor.VisitWrapper(this);
    }

    internal override int Order
    {
        get { return 4; }
    }

    /// <summary>
    /// Requests a deep copy in the same document with no parent, so the resulting clone is left
    /// detached.
    /// </summary>
    public ElementWrapper CloneElement()
    {
        return (ElementWrapper)this.CreateClone(true, this.document, null, -1);
    }

    internal override IElement CloneElement(bool isDeep, Document2 doc, IElement parent, int index)
    {
        ElementWrapper clone = new ElementWrapper(doc);
        if (parent != null)
        {
            // Index -1 appends the clone as the last child; any other value inserts it at that
            // position, before its content is copied in.
            if (index == -1)
                parent.AddChild(clone);
            else
                parent.InsertChild(index, clone);
        }
        clone.CopyFrom(this);
        return clone;
    }
}
