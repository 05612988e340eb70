/// <summary>
/// Fills the children array with one TagResolver per owner item and throws BuildException, naming
/// the owner, at the first item that is not an EntryItem.
/// </summary>
internal sealed class EntryTableBuilder : NodeScanner
{
	protected override void EnsureChildren()
	{
		children = new IReader[owner.GetItems().Count];
		for (int i = 0; i < owner.GetItems().Count; i++) {
			EntryItem entry = owner.GetItems()[i] as EntryItem;
			if (entry == null) {
				throw new BuildException(string.Format(StringTable5.Lookup(-844789689), owner.GetName()));
			}
			children[i] = new TagResolver(entry);
		}
	}
}
