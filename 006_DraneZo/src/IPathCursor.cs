/// <summary>
/// Cursor over woe items with current, previous and next, a validity check, an owner, a state, and
/// Apply.
/// </summary>
internal interface IPathCursor
{
	bool IsValid();

	woe GetCurrent();

	void SetCurrent(woe current);

	drn GetOwner();

	IRenderContext3 GetState();

	woe GetPrevious();

	woe GetNext(woe item);

	void Apply(zdc target, drn owner, woe[] items);
}
