/// <summary>
/// Creates one ColumnSpanExpander child per context item, in item order, each bound to the context.
/// The first item that is not an EntryCollection3 throws InvalidOperationException naming the
/// context, which leaves the later slots empty.
/// </summary>
internal sealed class ItemTableInitializer : MatchRuleBase {

    protected override void EnsureChildren()
    {
        Children = new IBoundsCheck[Context.GetItems().Count];
        for (int num = 0; num < Context.GetItems().Count; num++) {
            if (Context.GetItems()[num] is not EntryCollection3 entries) {
                throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580479960), Context.GetName()));
            }
            Children[num] = new ColumnSpanExpander(entries, Context);
        }
    }
}
