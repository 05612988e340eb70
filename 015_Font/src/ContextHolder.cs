/// <summary>
/// Holds one replaceable EntryCollection, which the constructor creates empty and SetContext swaps
/// out.
/// </summary>
internal sealed class ContextHolder
{
	private EntryCollection context;

	public ContextHolder()
	{
		SetContext(new EntryCollection());
	}

	public EntryCollection Context()
	{
		return context;
	}

	public void SetContext(EntryCollection value)
	{
		context = value;
	}
}
