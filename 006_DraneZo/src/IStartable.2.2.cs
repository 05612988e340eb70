/// <summary>
/// Contract with one parameterless Start method that returns nothing.
/// </summary>
internal interface IStartable
{
	void Start();
}
