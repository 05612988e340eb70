/// <summary>
/// Extends ICounterState with indexed and default object reads, scope and context access, and an
/// enable flag. It also concatenates two objects into a string and splices items.
/// </summary>
internal interface IScriptObject : ICounterState
{
	object GetByIndex(int index);

	object GetDefault();

	ITextRangeSource GetScope();

	jm GetContext();

	void SetEnabled(bool enabled);

	object GetItemValue(int index);

	string Concat(object first, object second);

	void Splice(object source, int arrayIndex, int count, object items);
}
