/// <summary>
/// Resolves its single argument as a name through ColumnResolver and returns the item at that index
/// from the context's source, throwing LabelledItem when no string or no index is found.
/// </summary>
internal sealed class ByNameFunction : PathElement
{
    public override int GetSize()
    {
        return 1;
    }
    public override bool RequiresContext()
    {
        return true;
    }
    public override Value2 Evaluate(Value2[] args, ScopeContext context)
    {
        string name = args[0].AsString();
        if (name == null)
            throw new LabelledItem(StringDecoder2.GetString(1579522499));
        int index = ColumnResolver.ResolveIndex(name);
        if (index < 0)
            throw new LabelledItem(StringDecoder2.GetString(1579523227) + name);
        return context.GetSource().GetItem(index);
    }
}
