/// <summary>
/// A named object that starts disabled, and whose GetName returns a fixed string-table entry rather
/// than the constructor's name.
/// </summary>
internal sealed class NamedFlagItem : NamedObjectBase
{
	public NamedFlagItem(string name, ChangeEvent changeEvent)
		: base(name, changeEvent)
	{
		isEnabled = false;
	}

	protected override string GetName()
	{
		return StringTable2.GetString2(2122254823);
	}
}
