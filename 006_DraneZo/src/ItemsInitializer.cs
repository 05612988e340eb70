/// <summary>
/// Fills children with one ItemReader per entry of the definition's items, in the same order. It
/// throws BuildException naming the definition as soon as an entry is not an ItemDefinition, which
/// leaves the rest of the array unset.
/// </summary>
internal sealed class ItemsInitializer : FlagEnforcingBase
{
    protected override void EnsureChildren()
    {
        children = new IReader[definition.GetItems().Count];
        for (int i = 0; i < definition.GetItems().Count; i++)
        {
            ItemDefinition item = (object)definition.GetItems()[i] as ItemDefinition;
            if (item == null)
            {
                throw new BuildException(string.Format("Unexpected item in {0}.", definition.GetName()));
            }
            children[i] = new ItemReader(item, definition);
        }
    }
}
