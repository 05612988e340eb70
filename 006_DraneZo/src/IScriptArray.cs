/// <summary>
/// Script array state that offers items by index, length, an iterator and keys. It also supports
/// freezing, removal, joining with a separator, and splicing.
/// </summary>
internal interface IScriptArray : IIndexedState
{
	object GetItem(int index);

	object GetLength();

	ILayerCollection GetIterator();

	IDynamicObject GetKeys();

	void SetFrozen(bool frozen);

	object RemoveItem(int index);

	string Join(object separator, object options);

	void Splice(object target, int start, int deleteCount, object items);
}
