/// <summary>
/// Contract with one parameterless Run method.
/// </summary>
internal interface IRunnable
{
	void Run();
}
