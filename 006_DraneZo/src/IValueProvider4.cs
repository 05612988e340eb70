/// <summary>
/// Read-only accessors for a byte, name, title, value, default value and owner node.
/// </summary>
internal interface IValueProvider4
{
	byte GetByte();

	string GetName();

	string GetTitle();

	object GetValue();

	object GetDefaultValue();

	OwnerNode GetOwner();
}
