internal interface IPrioritized
{
	/// <summary>
	/// Returns an int priority.
	/// </summary>
	int Priority();
}
