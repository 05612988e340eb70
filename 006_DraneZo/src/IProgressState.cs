/// <summary>
/// Reports progress as a float, along with async and final flags.
/// </summary>
internal interface IProgressState
{
	bool IsAsync();
	bool IsFinal();
	float GetProgress();
}
