/// <summary>
/// Stores an integer priority through a matching getter and setter pair.
/// </summary>
internal interface IPriorityHolder

{
	int GetPriority();

	void SetPriority(int priority);

}
