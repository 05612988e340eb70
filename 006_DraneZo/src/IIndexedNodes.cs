/// <summary>
/// Maps CharacterCode values to uint indexes and back, within a start and end range that can be
/// set.
/// </summary>
internal interface IIndexedNodes
{
	uint GetIndexOf(CharacterCode code);

	void SetRange(uint start, uint end);

	CharacterCode GetNodeAt(uint index);

	CharacterCode GetChild(uint index);

	CharacterCode GetChildAt(INodeQuery query, uint index);
}
