/// <summary>
/// A graphics command whose key and whole serialized form are the byte 128. When accepted, it reads
/// the context's current row, and if that row has an owner, it applies pending items and then
/// writes the owner's saved items into the row. DocumentEditor models use ItemStateContainer rows;
/// all other models use ShapeLayer rows.
/// </summary>
internal sealed class RestoreItemsCommand : GraphicsObjectBase
{
    public override void Accept(IGraphicsContext3 context)
    {
        ITableModel model = (ITableModel)context;
        if (model is DocumentEditor) {
            ItemStateContainer container = (ItemStateContainer)model.CurrentRow();
            if (container.ReadOwner() != null) {
                if (container.ReadOwner().GetPendingItems().Count != 0) {
                    container.ApplyPending();
                }

                container.WriteItems(container.ReadOwner().GetSavedItems());
                return;
            }
        } else {
            ShapeLayer layer = (ShapeLayer)model.CurrentRow();
            if (layer.ReadOwner() != null) {
                if (layer.ReadOwner().GetPendingItems().Count != 0) {
                    layer.ApplyPending();
                }

                layer.WriteItems(layer.ReadOwner().GetSavedItems());
                return;
            }
        }
    }

    public override string GetKey() { return GraphicsObjectBase.ToHexString(128);}


    public override void WriteTo(CompactBinaryWriter writer)
    {
        writer.WriteByte(128);
    }


    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }
}
