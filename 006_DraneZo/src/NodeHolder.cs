/// <summary>
/// Holds one settable parent binding reference, which stays null until SetParent is called.
/// </summary>
internal sealed class NodeHolder
{
	private BindingResult2 parent;

	internal BindingResult2 GetParent()
	{
		return parent;
	}

	internal void SetParent(BindingResult2 value)
	{
		parent = value;
	}
}
