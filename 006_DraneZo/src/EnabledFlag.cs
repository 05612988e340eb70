/*
 * Holds a single boolean switch that stays false until SetEnabled changes it, exposed to COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Class)]
internal sealed class EnabledFlag
{
	private bool enabled;

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}
}
