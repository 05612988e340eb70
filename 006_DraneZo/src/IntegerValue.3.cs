/// <summary>
/// A setting holding an index that is -1 until set. ParseValue reads the integer between the first
/// two characters and the last one, so "xy5z" gives 5. WriteTo applies the index to the formatter
/// only when it is within that formatter's array length. ToString fills a template.
/// </summary>
internal sealed class IntegerValue : SettingBase2
{
	private int index = -1;

	public override string SerializedKey()
	{
		return StringTable2.ezih(937227164);
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int A_0)
	{
		index = A_0;
	}

	public override int ParseValue(string A_0)
	{
		index = int.Parse(A_0.Substring(2, A_0.Length - 1 - 2));
		return 0;
	}

	public override void WriteTo(IWriterContext A_0)
	{
		if (index > -1 && index < A_0.GetFormatter().__nc5c1729ad7a96a7b46a348cf().__n549c2d2be2f1110f9cd9aae3()
			.Length)
		{
			A_0.GetFormatter().__nae780e5a40819bc4b01a3cca(index);
		}
	}

	public override string ToString()
	{
		string text = __n4ae2c90c3126bb9562d24a92(index, SettingBase2.bymn);
		return SettingBase2.byml + StringTable2.ezih(937227178).Replace(StringTable2.ezih(936667692), text);
	}
}
