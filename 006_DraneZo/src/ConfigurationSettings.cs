/// <summary>
/// Keeps a counter and a limit as integers, read and written through bdhg under string-table keys,
/// plus an enabled flag held in memory; GetKey reuses GetName and GetRequiredNames returns one name
/// from zow.gomj.
/// </summary>
internal sealed class ConfigurationSettings : nr
{
	private bool enabled;

	internal override alv CreateInstance()
	{
		return new ConfigurationSettings();
	}

	internal static string GetName()
	{
		return StringTable.bbaj(1814227927);
	}

	public int GetCounter()
	{
		return (int)bdhg(StringTable.bbaj(1814753619)).bkzo();
	}

	public void SetCounter(int A_0)
	{
		bdhg(StringTable.bbaj(1814753619)).bkzp(A_0);
	}

	public int GetLimit()
	{
		return (int)bdhg(StringTable.bbaj(1814990907)).bkzo();
	}

	public void SetLimit(int A_0)
	{
		bdhg(StringTable.bbaj(1814990907)).bkzp(A_0);
	}

	internal override string GetKey()
	{
		return GetName();
	}

	/// <summary>
	/// Only this field holds the flag; it is never written through bdhg.
	/// </summary>
	internal void SetEnabled(bool A_0)
	{
		enabled = A_0;
	}

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal override string[] GetRequiredNames()
	{
		return new string[1] { zow.gomj() };
	}
}
