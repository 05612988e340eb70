/// <summary>
/// A graphics command with no attributes. Accept turns on auto-close for the context, then gives
/// the current row a new ClipPath owner when the context is a DocumentEditor, or a new
/// CollectionCloner owner otherwise. It serializes as the single byte 105.
/// </summary>
internal sealed class SelectionCommand : GraphicsObjectBase
{
    public override void Accept(IGraphicsContext3 a)
    {
        ITableModel obj = (ITableModel)(object)a;
        obj.SetAutoClose(true);

        if (obj is DocumentEditor)
        {
            ((ItemStateContainer)(object)obj.CurrentRow()).SetOwner(new ClipPath());
            return;
        }

        ((ShapeLayer)(object)obj.CurrentRow()).SetOwner(new CollectionCloner());
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(105);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter a)
    {
        a.WriteByte(105);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
    }
}
