/// <summary>
/// Fills Children with one MatchEmitter per context item, in item order. Every item must report an
/// index value of 1 and be a RenderState3; otherwise an InvalidOperationException carrying the
/// context tag, and for a wrong index value that value too, ends the build. An empty item list
/// gives an empty array.
/// </summary>
internal sealed class ChildItemBuilder : ContextualLookup
{
    protected override void EnsureChildren()
    {
        RenderState3 state = null;
        Children = new IBoundsCheck[Context.GetItems().Count];
        for (int i = 0; i < Context.GetItems().Count; i++)
        {
            if (Context.GetItems()[i].GetIndexValue() == 1)
            {
                state = ((object)Context.GetItems()[i] as RenderState3);
                if (state == null)
                {
                    throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580479960), Context.GetTag()));
                }
                Children[i] = new MatchEmitter(state, Context);
                continue;
            }
            throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580479884), Context.GetTag(), Context.GetItems()[i].GetIndexValue()));
        }
    }
}
