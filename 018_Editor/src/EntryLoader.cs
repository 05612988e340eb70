/// <summary>
/// Turns a selector block into a SupportsRule. The block's content first yields a ClassName
/// condition, and a null condition means no rule and a null result. Otherwise the same content is
/// parsed as declarations into the new rule with no value list.
/// </summary>
internal static class EntryLoader
{
    internal static SupportsRule LoadEntry(SelectorBlock block)
    {
        ClassName condition = ClassName.Value(block.GetContent());
        if (condition == null)
        {
            return null;
        }

        SupportsRule rule = new SupportsRule(condition);
        CssTreeParser.ParseDeclarationList(block.GetContent(), rule, (ValueItemList)null);
        return rule;
    }
}
