/// <summary>
/// Holds a single integer count that callers read and overwrite freely.
/// </summary>
internal sealed class Counter3
{
	private int m_count;

	public int GetCount()
	{
		return m_count;
	}

	public void SetCount(int count)
	{
		m_count = count;
	}
}
