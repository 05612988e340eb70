/// <summary>
/// Holds one mutable integer; GetLabel returns it as text, GetGlyphs wraps it in a single ChildNode
/// under a looked-up name, and GetTables always returns an empty array.
/// </summary>
internal sealed class IntegerSetting4 : IBlockProvider, INamed2
{
	private int value;

	internal IntegerSetting4(int initialValue)
	{
		value = initialValue;
	}

	internal int GetValue()
	{
		return value;
	}

	internal void SetValue(int newValue)
	{
		value = newValue;
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[1]
		{
			new ChildNode(StringTable5.Lookup(-844727135), value.ToString())
		};
	}

	public string GetLabel()
	{
		return value.ToString();
	}
}
