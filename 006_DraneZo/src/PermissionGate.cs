/*
 * Returns values unchanged from Filter unless the gate was marked denied at construction, in which
 * case it returns null.
 */
using System.Security;

internal sealed class PermissionGate
{
	private bool denied;

	public PermissionGate()
	{
		try
		{
			denied = false;
		}
		catch (SecurityException)
		{
			denied = true;
		}
	}

	public object Filter(object value)
	{
		if (denied)
		{
			return null;
		}
		return value;
	}
}
