/// <summary>
/// Builds one child reader per definition entry, keeping entry order. An entry with id 2 must be a
/// DataBlock, and it is wrapped in a DataBlockReader together with the definition. If that entry is
/// not a DataBlock, BindingException is thrown. Any other id throws Table2, whose message includes
/// the definition's name and the id.
/// </summary>
internal sealed class ItemArrayBuilder : NodeMatcher
{
    protected override void EnsureChildren()
    {
        children = new ITokenReader[definition.GetEntries().Count];
        for (int i = 0; i < definition.GetEntries().Count; i++)
        {
            if (definition.GetEntries()[i].GetId() == 2)
            {
                DataBlock block = definition.GetEntries()[i] as DataBlock;
                if (block == null)
                {
                    throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), definition.GetFullName()));
                }
                children[i] = new DataBlockReader(block, definition);
            }
            else
            {
                throw new Table2(string.Format(StringDecoder2.GetString(1580479884), definition.GetFullName(), definition.GetEntries()[i].GetId()));
            }
        }
    }
}
