/*
 * Holds one boolean flag, false until set, through a COM-visible getter and setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Internal)]
internal sealed class FlagHolder3
{
	private bool flag;

	public bool GetFlag()
	{
		return flag;
	}

	public void SetFlag(bool value)
	{
		flag = value;
	}
}
