/// <summary>
/// Gets and sets an integer index through a getter and setter.
/// </summary>
internal interface IIndexed2
{
	int GetIndex();

	void SetIndex(int index);
}
