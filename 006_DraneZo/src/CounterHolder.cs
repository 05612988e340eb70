/*
 * Wraps a mutable int; GetTablesA reports it as one property entry under a fixed decoded key,
 * GetTablesB reports none, and ToRawString returns the same ToString text.
 */
#nullable disable
#pragma warning disable

internal sealed class CounterHolder : IGlyphTables, INameProvider
{
	private int _value;

	internal CounterHolder(int a)
	{
		this._value = a;
	}

	internal int GetValue()
	{
		return this._value;
	}

	internal void SetValue(int a)
	{
		this._value = a;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[]
		{
			new PropertyEntry2(StringDecoder2.GetString(1580719538), this._value.ToString())
		};
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}

	public string ToRawString()
	{
		return this._value.ToString();
	}
}
