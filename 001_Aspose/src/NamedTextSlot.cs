/// <summary>
/// Holds one settable string, initially null, and reports its kind as 4.
/// </summary>
internal sealed class NamedTextSlot : ByteProvider
{
	private string text;

	public NamedTextSlot()
	{
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public override byte GetKind()
	{
		return 4;
	}
}
