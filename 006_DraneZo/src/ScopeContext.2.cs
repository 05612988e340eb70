/// <summary>
/// A ScopeBase2 that adds an active flag and a ScopeOwner, both read and written through plain
/// accessors.
/// </summary>
internal sealed class ScopeContext : ScopeBase2
{
	private bool active;

	private ScopeOwner owner;

	public bool IsActive()
	{
		return active;
	}

	public void SetActive(bool value)
	{
		active = value;
	}

	public ScopeOwner GetOwner()
	{
		return owner;
	}

	public void SetOwner(ScopeOwner value)
	{
		owner = value;
	}
}
