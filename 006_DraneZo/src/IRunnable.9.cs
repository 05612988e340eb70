/// <summary>
/// Contract for something that can be run without arguments.
/// </summary>
internal interface IRunnable
{
	void Run();
}
