/*
 * Splits and unescapes strings in which a backslash protects the delimiters , : ; = and the
 * backslash itself.
 */
using System.Collections.Generic;
using System.Text;

internal static class EscapedStringUtil
{
	public static bool EndsWithUnescapedEquals(string a)
	{
		// For example, a= gives true, a\= gives false, and a lone = gives false because the length
		// must exceed one.
		return a.Length > 1 && a[a.Length - 1] == '=' && a[a.Length - 2] != '\\';
	}

	public static string[] SplitKeyValue(string a)
	{
		for (int i = 0; i < a.Length; i++)
		{
			// Only the first unescaped colon splits: a\:b:c gives a\:b and c. With no such colon,
			// the whole string and an empty value are returned.
			if (a[i] == ':' && (i == 0 || a[i - 1] != '\\'))
			{
				string text = a.Substring(0, i);
				string text2 = a.Substring(i + 1, a.Length - (i + 1));
				return new string[] { text, text2 };
			}
		}
		return new string[]
		{
			a,
			string.Empty
		};
	}

	/// <summary>
	/// Always returns at least one part. Splitting a,b\,c, on ',' gives a, b\,c and an empty last
	/// part, and an empty string gives one empty part.
	/// </summary>
	public static string[] SplitUnescaped(string a, char b)
	{
		List<string> list = new List<string>();
		int num = -1;
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] == b && (i == 0 || a[i - 1] != '\\'))
			{
				string text = a.Substring(num + 1, i - (num + 1));
				list.Add(text);
				num = i;
			}
		}
		string text2 = a.Substring(num + 1, a.Length - (num + 1));
		list.Add(text2);
		return list.ToArray();
	}

	public static void UnescapeAll(string[] a)
	{
		for (int i = 0; i < a.Length; i++)
		{
			a[i] = EscapedStringUtil.Unescape(a[i]);
		}
	}

	public static string Unescape(string a)
	{
		StringBuilder builder = new StringBuilder(a);
		int num = a.Length - 1;
		// Walking from the end keeps builder and a aligned at every index still to visit, because
		// each removal only shifts later positions. For example, a\,b\nc becomes a, comma, b,
		// newline, c.
		for (int i = num; i >= 0; i--)
		{
			switch (a[i])
			{
			case ',':
			case ':':
			case ';':
			case '=':
				if (i > 0 && a[i - 1] == '\\')
				{
					builder.Remove(i - 1, 1);
					i--;
				}
				break;
			case '\\':
				if (i < num && (a[i + 1] == 'n' || a[i + 1] == 'N'))
				{
					builder[i] = '\n';
					builder.Remove(i + 1, 1);
					continue;
				}
				if (i > 0 && a[i - 1] == '\\')
				{
					builder.Remove(i - 1, 1);
					i--;
				}
				break;
			}
		}
		return builder.ToString();
	}

	public static void UpperCaseAll(string[] a)
	{
		for (int i = 0; i < a.Length; i++)
		{
			a[i] = a[i].ToUpper();
		}
	}
}
