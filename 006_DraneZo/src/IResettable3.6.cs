/// <summary>
/// Two calls, Reset and Flush, that take no arguments and return nothing.
/// </summary>
internal interface IResettable3
{
	void Reset();

	void Flush();
}
