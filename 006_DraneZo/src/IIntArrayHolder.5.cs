/// <summary>
/// Holds an int array with a getter and a setter.
/// </summary>
internal interface IIntArrayHolder
{
	int[] GetValues();

	void SetValues(int[] values);
}
