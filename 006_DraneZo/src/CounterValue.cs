/// <summary>
/// Wraps one uint and reports it as decimal text, both as the single entry of GetTablesA and from
/// __nb2dfcad3ec918b60dc5f01c8; GetTablesB always returns an empty array.
/// </summary>
internal sealed class CounterValue : IGlyphTables, INameProvider
{
	private uint m_Length;

	internal CounterValue(uint p_Length)
	{
		m_Length = p_Length;
	}

	internal uint GetValue()
	{
		uint m_Length = this.m_Length;
		return m_Length;
	}

	internal void SetValue(uint value)
	{
		m_Length = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		PropertyEntry2[] obj = new PropertyEntry2[1]
		{
			null
		};
		// The key comes from StringDecoder2; the value is the current stored number.
		obj[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), m_Length.ToString());
		return obj;
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}

	public string __nb2dfcad3ec918b60dc5f01c8()
	{
		return m_Length.ToString();
	}
}
