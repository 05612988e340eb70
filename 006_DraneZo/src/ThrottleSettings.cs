/// <summary>
/// Holds two flags, an EntryCursor and an optional index, all set once in the constructor and
/// returned unchanged by the getter methods.
/// </summary>
internal class ThrottleSettings : IEmptyCheck
{
	private bool active;

	private bool isFull;

	private EntryCursor cursor;

	protected INamedNodeCollection handler;

	/// <summary>
	/// Nullable because the constructor's index parameter defaults to null, so omitting it leaves
	/// this unset.
	/// </summary>
	private int? index;

	public ThrottleSettings(bool active, bool isFull, EntryCursor cursor, int? index = null)
	{
		this.isFull = isFull;
		this.active = active;
		this.cursor = cursor;
		this.index = index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsActive()
	{
		return active;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsFull()
	{
		return isFull;
	}

	public EntryCursor GetOwner3()
	{
		return cursor;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedNodeCollection GetOwner()
	{
		return handler;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int? GetIndex()
	{
		// Callers must check HasValue before reading the index.
		return index;
	}
}
