/// <summary>
/// Static accessors that each look up one fixed string through StringDecoder by its numeric key,
/// decoding again on every call since nothing is cached here; the two public static fields stay
/// null until some code assigns them.
/// </summary>
internal sealed class FontFileExtensions
{
	public static char[] SeparatorChars;
	public static UnicodeRange[][] LookupTable;

	public static string GetResourceString1()
	{
		return StringDecoder.GetString(1905195009);
	}

	public static string GetResourceString2()
	{
		return StringDecoder.GetString(1905195023);
	}

	public static string GetResourceString3()
	{
		return StringDecoder.GetString(1905195029);
	}

	public static string GetResourceString4()
	{
		return StringDecoder.GetString(1905195043);
	}

	public static string GetResourceString5()
	{
		return StringDecoder.GetString(1905195049);
	}

	public static string GetResourceString6()
	{
		return StringDecoder.GetString(1905195067);
	}

	public static string GetResourceString7()
	{
		return StringDecoder.GetString(1905195078);
	}

	public static string GetResourceString8()
	{
		return StringDecoder.GetString(1905193744);
	}
}
