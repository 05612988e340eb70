/// <summary>
/// Serializable binder whose binding name is a fixed StringTable entry.
/// </summary>
[System.Serializable]
internal sealed class DefaultBinderName : zrn
{
	public override string GetBindingName()
	{
		return StringTable.amnu(-292694284);
	}
}
