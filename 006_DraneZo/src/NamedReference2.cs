/// <summary>
/// Pairs a fixed label with an owning node. Only the owner can be changed after construction,
/// through SetOwner.
/// </summary>
internal sealed class NamedReference2
{
	private string label;

	private LabeledNode2 owner;

	public NamedReference2(string label, LabeledNode2 owner)
	{
		this.label = label;
		this.owner = owner;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public LabeledNode2 GetOwner()
	{
		return this.owner;
	}

	public void SetOwner(LabeledNode2 owner)
	{
		this.owner = owner;
	}
}
