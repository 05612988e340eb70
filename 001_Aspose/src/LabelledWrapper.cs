/// <summary>
/// Copies only the label of another GroupInfo and prints it behind a fixed literal prefix.
/// </summary>
internal sealed class LabelledWrapper : GroupInfo
{
	public LabelledWrapper(GroupInfo source)
        : base(source.GetLabel())
	{
	}

    public override string ToString()
    {
        return "jen" + GetLabel();
    }
}
