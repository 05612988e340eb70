/*
 * Reads named, indexed values as objects, doubles or flags, with required, strict, default and
 * null-allowing variants, and writes an item list.
 */
#pragma warning disable CS1591
internal interface IPropertyAccessor
{
	object ReadObject(string name, int index, bool isRequired, bool isStrict);

	double ReadDouble(string name, int index, bool isRequired);

	object ReadObjectOrDefault(string name, int index, object defaultValue);

	double ReadDoubleOrDefault(string name, int index, double defaultValue);

	/// <summary>
	/// Like ReadDoubleOrDefault but adds a strict flag.
	/// </summary>
	double ReadDoubleOrFlag(string name, int index, double defaultValue, bool isStrict);

	object ReadObjectOrFlag(string name, int index, object defaultValue, bool isStrict);

	object ReadFlags(string name, int index, bool isRequired, bool isStrict, bool allowNull);

	/// <summary>
	/// Returns a double like ReadDouble but also takes a strict flag.
	/// </summary>
	double ReadNumber(string name, int index, bool isRequired, bool isStrict);

	/// <summary>
	/// Takes the candidate values as an object array.
	/// </summary>
	object ReadArray(string name, int index, object[] values);

	void Write(ItemList<string> items);
}
#pragma warning restore CS1591
