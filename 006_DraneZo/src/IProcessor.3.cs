/// <summary>
/// Contract with a single Process method that takes an untyped object.
/// </summary>
internal interface IProcessor
{
	void Process(object p0);
}
