/// <summary>
/// Two integer operations: Compute maps one value and Combine merges two values into one result.
/// </summary>
internal interface IIntegerMath
{
	int Compute(int value);
	int Combine(int first, int second);
}
