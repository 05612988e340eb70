/// <summary>
/// Three independent flags. Enabled starts true, while active and dirty start false, and no setter
/// affects another flag.
/// </summary>
internal sealed class ViewFlags
{
	private bool isActive;

	private bool isEnabled;

	private bool isDirty;

	public ViewFlags()
	{
		SetIsEnabled(value: true);
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	public void SetIsActive(bool value)
	{
		isActive = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public bool GetIsDirty()
	{
		return isDirty;
	}

	public void SetIsDirty(bool value)
	{
		isDirty = value;
	}
}
