/// <summary>
/// Contract with one parameterless Finish method that returns nothing.
/// </summary>
internal interface IFinishable
{
	void Finish();
}
