internal sealed class KindedItem : NameBase3
{
	private aat kind;

	private string name;

	public KindedItem(int kind, string name) : base(7, 1)
	{
		// The cast is unchecked, so a value outside the aat range is kept as is.
		this.kind = (aat)kind;
		this.name = name;
	}

	public aat GetKind()
	{
		return kind;
	}

	public string GetName()
	{
		return name;
	}
}
