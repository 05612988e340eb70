/// <summary>
/// Sink for flag, attribute, index, name and enabled settings, with reset and clear.
/// </summary>
internal interface IStateWriter
{
	void SetFlag(bool value);
	void SetAttribute(string name, string value);
	void SetIndex(int index);
	void SetName(string name);
	void Reset();
	void SetEnabled(bool enabled);
	void Clear();
}
