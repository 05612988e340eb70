/// <summary>
/// Gets and replaces an integer array of values.
/// </summary>
internal interface IIntArrayHolder2
{
	int[] GetValues();

	void SetValues(int[] numbers);
}
