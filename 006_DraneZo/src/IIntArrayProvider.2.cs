/// <summary>
/// Extends hqd with a method that returns an int array.
/// </summary>
internal interface IIntArrayProvider : hqd
{
	int[] GetValues();
}
