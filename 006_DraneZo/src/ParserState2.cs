/// <summary>
/// Mutable holder for six pieces of parser state: two characters, a string, an owner kind, a source
/// context and a CSS unit. Each one has a plain getter and setter with no checks.
/// </summary>
internal sealed class ParserState2
{
	private char letter;

	private string text;

	private ItemKind2 owner;

	private ContextState2 source;

	private char marker;

	private CssUnit tag;

	public char GetLetter()
	{
		return letter;
	}

	public void SetLetter(char value)
	{
		letter = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public ItemKind2 GetOwner()
	{
		return owner;
	}

	public void SetOwner(ItemKind2 value)
	{
		owner = value;
	}

	public ContextState2 GetSource()
	{
		return source;
	}

	public void SetSource(ContextState2 value)
	{
		source = value;
	}

	public char GetMarker()
	{
		return marker;
	}

	public void SetMarker(char value)
	{
		marker = value;
	}

	public CssUnit GetTag()
	{
		return tag;
	}

	public void SetTag(CssUnit value)
	{
		tag = value;
	}
}
