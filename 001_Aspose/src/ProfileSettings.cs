/// <summary>
/// Holds an owner reference, a name and an active flag behind plain getters and setters, and
/// reports kind 1 to its ByteProvider base.
/// </summary>
internal sealed class ProfileSettings : ByteProvider
{
	private RecordRef owner;

	private string name;

	private bool active;

	public RecordRef GetOwner()
	{
		return owner;
	}

	public void SetOwner(RecordRef value)
	{
		owner = value;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public bool IsActive()
	{
		return active;
	}

	public void SetActive(bool value)
	{
		active = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override byte GetKind()
	{
		return 1;
	}
}
