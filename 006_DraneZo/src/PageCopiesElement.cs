/// <summary>
/// Graphics element that holds an optional PageCopies attribute. ApplyAttribute keeps only that
/// parameter. Accept passes its integer value, or 0 when unset, to SetLineWidth on the context seen
/// as ITableModel, and Write emits the attribute followed by byte 68, which GetKey shows in hex.
/// </summary>
internal sealed class PageCopiesElement : GraphicsObjectBase
{
    private NodeBinding2 pageCopies;

    public override void Accept(IGraphicsContext3 context)
    {
        int copies = 0;
        if (pageCopies != null)
        {
            copies = GraphicsObjectBase.GetIntScalar(pageCopies);
        }
        ((ITableModel)context).SetLineWidth(copies);
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(68);
    }

    public override void Write(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(pageCopies, writer);
        writer.WriteByte(68);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == PclParameter.PageCopies)
        {
            pageCopies = attribute;
        }
    }

    public NodeBinding2 GetPageCopies()
    {
        return pageCopies;
    }

    public void SetPageCopies(NodeBinding2 value)
    {
        pageCopies = value;
    }
}
