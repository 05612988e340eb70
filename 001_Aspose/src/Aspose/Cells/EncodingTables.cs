/*
 * Maps charset numbers to code page numbers through a table filled once in the static constructor,
 * and keeps signature byte arrays built at the same time. GetCodePage reads the table and falls
 * back to a value the caller supplies, and GetUtf7Signature hands out one signature array. Every
 * member is static, and the private constructor stops any instance from being made.
 */
using System.Collections;
using System.Runtime.CompilerServices;

namespace Aspose.Cells;

internal sealed class EncodingTables
{
	/// <summary>
	/// Keys and values are boxed ints, and the shown code writes the table only during static
	/// construction, so every later call only reads it.
	/// </summary>
	private static readonly Hashtable charsetCodePages;

	private static readonly byte[] utf7Signature;

	private static readonly byte[] utf8Signature;

	private static readonly byte[] utf16LeSignature;

	private static readonly byte[] utf16BeSignature;

	private static readonly byte[] utf32LeSignature;

	private static readonly byte[] utf32BeSignature;

	private EncodingTables()
	{
	}

	static EncodingTables()
	{
		utf7Signature = new byte[5] { 43, 47, 118, 56, 45 };
		utf8Signature = new byte[3] { 239, 187, 191 };
		utf16LeSignature = new byte[2] { 255, 254 };
		utf16BeSignature = new byte[2] { 254, 255 };
		utf32LeSignature = new byte[4] { 255, 254, 0, 0 };
		utf32BeSignature = new byte[4] { 0, 0, 254, 255 };
		// Several charsets can share one code page: 0, 1 and 2 all map to 1252.
		charsetCodePages = new Hashtable();
		charsetCodePages.Add((object)0, (object)1252);
		charsetCodePages.Add((object)1, (object)1252);
		charsetCodePages.Add((object)2, (object)1252);
		charsetCodePages.Add((object)77, (object)10000);
		charsetCodePages.Add((object)78, (object)10001);
		charsetCodePages.Add((object)79, (object)10003);
		charsetCodePages.Add((object)80, (object)10008);
		charsetCodePages.Add((object)81, (object)10002);
		charsetCodePages.Add((object)83, (object)10005);
		charsetCodePages.Add((object)84, (object)10004);
		charsetCodePages.Add((object)85, (object)10006);
		charsetCodePages.Add((object)86, (object)10081);
		charsetCodePages.Add((object)87, (object)10021);
		charsetCodePages.Add((object)88, (object)10029);
		charsetCodePages.Add((object)89, (object)10007);
		charsetCodePages.Add((object)128, (object)932);
		charsetCodePages.Add((object)129, (object)949);
		charsetCodePages.Add((object)130, (object)1361);
		charsetCodePages.Add((object)134, (object)936);
		charsetCodePages.Add((object)136, (object)950);
		charsetCodePages.Add((object)161, (object)1253);
		charsetCodePages.Add((object)162, (object)1254);
		charsetCodePages.Add((object)163, (object)1258);
		charsetCodePages.Add((object)177, (object)1255);
		charsetCodePages.Add((object)178, (object)1256);
		charsetCodePages.Add((object)186, (object)1257);
		charsetCodePages.Add((object)204, (object)1251);
		charsetCodePages.Add((object)222, (object)874);
		charsetCodePages.Add((object)238, (object)1250);
		charsetCodePages.Add((object)254, (object)437);
		charsetCodePages.Add((object)255, (object)850);
	}

	/// <summary>
	/// Example: GetCodePage(128, 1252) returns 932, while GetCodePage(3, 1252) returns 1252 because
	/// 3 is not a key.
	/// </summary>
	public static int GetCodePage(int charset, int defaultCodePage)
	{
		object codePage = charsetCodePages[(object)charset];
		// The Hashtable indexer gives null for a missing key rather than throwing, and that is
		// what routes unknown charsets to defaultCodePage.
		if (codePage == null)
		{
			return defaultCodePage;
		}
		return (int)codePage;
	}

	/// <summary>
	/// Returns the shared array itself, so a caller that writes into it changes the signature for
	/// every later caller.
	/// </summary>
	public static byte[] GetUtf7Signature()
	{
		return utf7Signature;
	}
}
