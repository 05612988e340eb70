/// <summary>
/// Get and set pair for one integer array value.
/// </summary>
internal interface IIntArrayHolder
{
	int[] GetValues();
	void SetValues(int[] values);
}
