/*
 * An immutable pair of a name and an enabled flag. The constructor rejects a null name with
 * ArgumentNullException, and the private setters are called only there.
 */
using System;

internal sealed class NamedOption
{
	private string name;

	private bool isEnabled;

	internal NamedOption(string A_0, bool A_1)
	{
		if (A_0 == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301934328));
		}
		SetName(A_0);
		SetIsEnabled(A_1);
	}

	internal string Name()
	{
		return name;
	}

	private void SetName(string A_0)
	{
		name = A_0;
	}

	internal bool IsEnabled()
	{
		return isEnabled;
	}

	private void SetIsEnabled(bool A_0)
	{
		isEnabled = A_0;
	}
}
