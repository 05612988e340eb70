/// <summary>
/// Assigns a string name through one setter call.
/// </summary>
internal interface INameSetter
{
	void SetName(string name);
}
