/// <summary>
/// Declares a single parameterless Finish call with no result.
/// </summary>
internal interface IFinalizable
{
	void Finish();
}
