/// <summary>
/// Computes an integer from an index and combines two integers into one.
/// </summary>
internal interface IIntTransformer
{
	int Compute(int index);

	int Combine(int first, int second);
}
