/// <summary>
/// Resettable state that validates strings or point coordinates, commits, merges another state and
/// counts.
/// </summary>
internal interface IState
{
	void Reset();

	bool Validate(string value);

	bool Validate(float x, float y);

	void Commit();

	void Merge(IState other);

	int Count();
}
