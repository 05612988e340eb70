/// <summary>
/// Hands out a new DefaultFormatImpl and always reports no support.
/// </summary>
internal static class ConfigSource
{
	public static BlockCipher2 CreateDefault()
	{
		return new DefaultFormatImpl();
	}

	public static bool IsSupported()
	{
		return false;
	}
}
