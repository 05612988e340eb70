/// <summary>
/// Exposes one method on IndexedElement that takes an ElementIndex, reads the short stored there
/// and returns it through ToValue.
/// </summary>
internal sealed class IndexedLookupMap : BindingBase<IndexedElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74612857);
	}

	protected override void MapIndex(BindingContext<IndexedElement>.PropertyBuilder builder)
	{
		builder.AddMethod(StringTable.GetString(-74612812), (IndexedElement element, BindingValue[] arguments) =>
		{
			// Only the first argument is read, and an object that is not an ElementIndex fails the
			// cast.
			ElementIndex index = (ElementIndex)arguments[0].GetObject();
			short value = element.GetValueAt(index);
			return ToValue(value);
		});
	}
}
