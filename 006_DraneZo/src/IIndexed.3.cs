/// <summary>
/// Item with an ozu owner and a readable and settable integer index.
/// </summary>
internal interface IIndexed
{
	ozu GetOwner();

	int GetIndex();

	void SetIndex(int index);
}
