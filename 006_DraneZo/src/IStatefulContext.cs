/// <summary>
/// Context that has a parent context and a state bag that can be replaced.
/// </summary>
internal interface IStatefulContext
{
	IParentContext GetParentContext();
	IStateBag GetState();
	void SetState(IStateBag value);
}
