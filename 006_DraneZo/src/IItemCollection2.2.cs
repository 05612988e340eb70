/// <summary>
/// Keyed collection node with a key, a value and a replaceable list of IKeyedItem entries.
/// </summary>
internal interface IItemCollection2

{
	object GetKey();

	object GetValue();

	System.Collections.Generic.IList<IKeyedItem> GetItems();

	void SetItems(System.Collections.Generic.IList<IKeyedItem> items);

}
