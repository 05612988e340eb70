/// <summary>
/// Property value containing the one value
/// </summary>
internal sealed class IndexedEntry : PropertyValue
{
	private int m_value;

	/// <summary>
	/// Constructor. 
	/// </summary>
	public IndexedEntry() : base(1)
	{}

	public IndexedEntry(int val)
		: this() 
	{
		m_value = val;
	}
}
