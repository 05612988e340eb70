/// <summary>
/// A single Start method with no arguments and no result.
/// </summary>
internal interface Startable
{
	void Start();
}
