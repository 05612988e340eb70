/// <summary>
/// A sequence of ranked items that turns items into nodes through its owner's CreateNodeFromToken;
/// CreateDefault and GetItem each call NextItem once.
/// </summary>
internal sealed class ViewFactory3 : ItemSequence3<IRankedItem>
{
    public INode CreateDefault()
    {
        return this.Owner.CreateNodeFromToken((IRankedItem)this.NextItem());
    }

    public IRankedItem GetItem()
    {
        return (IRankedItem)this.NextItem();
    }

    protected override INode Wrap(IRankedItem value)
    {
        return this.Owner.CreateNodeFromToken(value);
    }
}
