/*
 * Holds a single boolean behind IFlagged; it starts cleared and changes only through SetValue.
 */
using System.Runtime.CompilerServices;

internal sealed class ModifiedFlag : IFlagged
{
	private bool value;
	public ModifiedFlag()
	{
		SetValue(false);
	}
	[SpecialName]
	public bool IsSet()
	{
		return value;
	}
	[SpecialName]
	public void SetValue(bool newValue)
	{
		value = newValue;
	}
}
