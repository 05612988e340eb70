/// <summary>
/// Declares reads of an integer, a double, and an index for an eyo value.
/// </summary>
internal interface INumericSource
{
	int ReadInt32();

	double ReadDouble();

	int ReadIndex(eyo value);
}
