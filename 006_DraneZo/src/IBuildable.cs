/// <summary>
/// Contract with parameterless Start and Finish steps, neither returning a value.
/// </summary>
internal interface IBuildable
{
	void Start();

	void Finish();
}
