/// <summary>
/// bwq subtype that hands out its values as an int array.
/// </summary>
internal interface IIntArraySource : bwq
{
	int[] GetValues();
}
