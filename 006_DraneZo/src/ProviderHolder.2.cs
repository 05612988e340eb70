internal static class ProviderHolder
{
	public static jhg GetProvider()
	{
		return ProviderHolder.provider;
	}

	/// <summary>
	/// One ysp is created on first use of the type and is shared by every caller.
	/// </summary>
	static ProviderHolder()
	{
		ProviderHolder.provider = new ysp();
	}

	private static jhg provider;
}
