/// <summary>
/// Item holding one text string through the Text2 pair; ajo always returns 4.
/// </summary>
internal sealed class Descriptor : ItemBase
{
	private string text;

	public Descriptor()
	{
	}

	public string Text2()
	{
		return text;
	}

	public void Text2(string value)
	{
		text = value;
	}

	public override byte ajo()
	{
		return 4;
	}
}
