/// <summary>
/// Runnable with a Run method, a long id and a FontNameParser state getter.
/// </summary>
internal interface IRunnable
{
	void Run();

	long GetId();

	FontNameParser GetState();
}
