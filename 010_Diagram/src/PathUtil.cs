/*
 * String helpers: reading all text from a file stream with a given encoding, turning _xHHHH_
 * escapes into characters, testing whether a number string is a non-negative integral value, and
 * swapping separator substrings taken from the string table.
 */
using System.Text;
using System.IO;
using System;
internal sealed class PathUtil
{
	public static string ReadAllText(FileStream A_0, Encoding A_1)
	{
		return new StreamReader(A_0, A_1).ReadToEnd();
	}
	/// <summary>
	/// Each seven-character _xHHHH_ run with four hex digits becomes one character. For example,
	/// "a_x0041_b" becomes "aAb". A run containing a non-hex digit is copied unchanged.
	/// </summary>
	public static string UnescapeHex(string target)
	{
		if (target.StartsWith("_x0009_"))
			target = "\t" + target.Substring(7);
		StringBuilder decodedStr = new StringBuilder();
		for (int index = 0; index < target.Length; index++)
		{
			char @char = target[index];
			if (@char == '_' && index + 6 < target.Length && target[index + 1] == 'x' && target[index + 6] == '_')
			{
				bool isEscape = true;
				StringBuilder buffer = new StringBuilder();
				for (int i = index + 2; i < index + 6; i++)
				{
					char bufferChar = target[i];
					if (!IsXmlHex(bufferChar))
					{
						isEscape = false;
						break;
					}
					buffer.Append(target[i]);
				}
				if (isEscape)
				{
					int num4 = Convert.ToInt32(buffer.ToString(), 16);
					char value = (char)num4;
					decodedStr.Append(value);
					// Skips the six remaining escape characters here; the loop's own increment
					// then passes the closing underscore.
					index += 6;
				}
				else
					decodedStr.Append(@char);
			}
			else
				decodedStr.Append(@char);
		}
		return decodedStr.ToString();
	}
	/// <summary>
	/// Returns 1 or 0 rather than a bool. Any '.' or '-' gives 0, so "-5" counts as not integral. A
	/// value above int.MaxValue also gives 0, so "3000000000" gives 0 while "12" gives 1.
	/// Non-numeric text makes double.Parse throw.
	/// </summary>
	public static int IsIntegral(string A_0)
	{
		int result;
		if (A_0.IndexOf('.') != -1 || A_0.IndexOf('-') != -1)
			result = 0;
		else if (double.Parse(A_0) > 2147483647.0)
			result = 0;
		else
			result = 1;
		return result;
	}
	static bool IsXmlHex(char A_0)
	{
		return
			!(A_0 < '0' || A_0 > '9') ||
			(!(A_0 < 'a' || A_0 > 'f')) ||
			(!(A_0 < 'A' || A_0 > 'F'));
	}
	public static string NormalizeSeparators(string A_0)
	{
		string replaced = A_0.Replace(StringTable.GetString2(-231467864), StringTable.GetString2(-231421870));
		return replaced.Replace(StringTable.GetString2(-231467870), StringTable.GetString2(-231418275)).Replace(StringTable.GetString2(-231467852), string.Empty);
	}
}
