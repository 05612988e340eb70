/// <summary>
/// Holds a single Container2 owner, set at construction and replaceable through SetOwner.
/// </summary>
internal sealed class OwnerBinding : NameBase3
{
	public OwnerBinding(Container2 owner) : base(5, 38)
	{
		this.SetOwner(owner);
	}

	public Container2 GetOwner()
	{
		return this.owner;
	}

	public void SetOwner(Container2 value)
	{
		this.owner = value;
	}

	private Container2 owner;
}
