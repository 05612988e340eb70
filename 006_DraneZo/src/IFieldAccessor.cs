/// <summary>
/// Path-node and list-marker contract with three tbm type getters and their checks, three edw
/// entries, and field access.
/// </summary>
internal interface IFieldAccessor : IPathNode, IListMarker
{
	int GetFieldAt(int index, pjv field);

	void SetField(srj field);

	tbm GetTypeA();

	bool IsTypeA();

	tbm GetTypeB();

	bool IsTypeB();

	tbm GetTypeC();

	bool IsTypeC();

	edw GetFirstEntry();

	edw GetSecondEntry();

	edw GetThirdEntry();
}
