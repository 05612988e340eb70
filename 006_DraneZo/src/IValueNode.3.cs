/// <summary>
/// A navigable value tree giving parent, siblings, first child, name, value and text, with numeric
/// reads as Int16, Int32 or Single.
/// </summary>
internal interface IValueNode
{
	short GetInt16();

	IValueNode GetNext();

	IValueNode GetPrevious();

	IValueNode GetParent();

	int GetInt32();

	float GetSingle();

	string GetName();

	string GetValue();

	IValueNode GetFirstChild();

	string GetText();
}
