/// <summary>
/// Get and set pair for an oa output.
/// </summary>
internal interface IOutputHolder
{
	void SetOutput(oa output);

	oa GetOutput();
}
