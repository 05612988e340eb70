/*
 * Static pass-throughs to System.Text.Encoding that return the default encoding or one looked up
 * by name or code page.
 */
using System.Text;

internal static class TextEncodings
{
	private static bool initialized;

	public static Encoding GetDefault()
	{
		return Encoding.Default;
	}

	public static Encoding GetEncoding(string a)
	{
		return Encoding.GetEncoding(a);
	}

	public static Encoding GetEncoding(int a)
	{
		return Encoding.GetEncoding(a);
	}
}
