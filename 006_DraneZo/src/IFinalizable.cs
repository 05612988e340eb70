/// <summary>
/// Single parameterless Finish method with no result.
/// </summary>
internal interface IFinalizable
{
	void Finish();
}
