/// <summary>
/// Concatenates all arguments in order and places the result, with a fixed string-table prefix,
/// into a string-table format; its length comes from byte f+1 or is zero.
/// </summary>
internal sealed class JoinedStringHelper : RecordBase
{
	public JoinedStringHelper(byte[] e, int f) : base((int)e[f + 1], 2)
	{
	}

	public JoinedStringHelper() : base(0, 2)
	{
	}

	public override string FormatText(params string[] e)
	{
		string f = string.Empty;
		int i;
		for (i = 0; i < e.Length; i++)
		{
			f += e[i];
		}
		string v = string.Format(StringTable.GetString2(-231419979), StringTable.GetString2(-231418432), f);
		return v;
	}
}
