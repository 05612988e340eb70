/// <summary>
/// Offers separate Initialize and Clear calls, both parameterless and returning nothing.
/// </summary>
internal interface IResettable
{
	void Initialize();

	void Clear();
}
