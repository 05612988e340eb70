/// <summary>
/// Tree node that carries a settable name and a settable OptionSet.
/// </summary>
internal interface INamedOptions : ITreeNode3
{
	string GetName();

	void SetName(string name);

	OptionSet GetOptions();

	void SetOptions(OptionSet options);
}
