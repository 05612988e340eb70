/// <summary>
/// Maps an integer and a uen plane to an integer.
/// </summary>
internal interface IRowLookup
{
	int LookupIndex(int i, uen plane);
}
