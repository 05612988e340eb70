/// <summary>
/// Holds three short arrays, each starting as a new two-element array. Setters replace the
/// reference and getters return the stored array itself, so callers can change its contents.
/// </summary>
internal sealed class TableSet
{
	private short[] m_firstTable;
	private short[] m_secondTable;
	private short[] m_thirdTable;

	public TableSet()
	{
		SetFirstTable(new short[2]);
		SetSecondTable(new short[2]);
		SetThirdTable(new short[2]);
	}

	internal short[] GetFirstTable()
	{
		return m_firstTable;
	}

	internal void SetFirstTable(short[] table)
	{
		m_firstTable = table;
	}

	internal short[] GetSecondTable()
	{
		return m_secondTable;
	}

	internal void SetSecondTable(short[] table)
	{
		m_secondTable = table;
	}

	internal short[] GetThirdTable()
	{
		return m_thirdTable;
	}

	internal void SetThirdTable(short[] table)
	{
		m_thirdTable = table;
	}
}
