/// <summary>
/// Contract that reads or replaces an IReadinessTracker state object.
/// </summary>
internal interface IStateHolder2
{
	IReadinessTracker GetState();

	void SetState(IReadinessTracker tracker);
}
