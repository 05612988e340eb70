/*
 * Static helpers over framework string and StringBuilder calls; the private constructor blocks
 * instances. The ignore-case searches and comparisons use the invariant culture. EqualsCase and
 * CompareSubstring instead go through string.Compare with current-culture rules, and
 * IsSameInstance compares references rather than contents.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal sealed class StringHelper
   {
   	private StringHelper()
   	{
   	}

   	/// <summary>
   	/// True when at most length characters, taken from each start index, compare equal under
   	/// current-culture rules.
   	/// </summary>
   	public static bool CompareSubstring(string strA, int indexA, string strB, int indexB, int length)
   	{
   		return string.Compare(strA, indexA, strB, indexB, length) == 0;
   	}

   	public static bool EqualsCase(string strA, string strB, bool ignoreCase)
   	{
   		return string.Compare(strA, strB, ignoreCase) == 0;
   	}

   	public static bool EqualsIgnoreCase(string strA, string strB)
   	{
   		return string.Equals(strA, strB, StringComparison.InvariantCultureIgnoreCase);
   	}

   	/// <summary>
   	/// Compares references, so two equal strings built separately give false unless they are the
   	/// same interned object.
   	/// </summary>
   	public static bool IsSameInstance(string strA, string strB)
   	{
   		return (object)strA == strB;
   	}

   	public static bool StartsWithIgnoreCase(string s, string value)
   	{
   		return s.StartsWith(value, ignoreCase: true, CultureInfo.InvariantCulture);
   	}

   	public static bool EndsWithIgnoreCase(string s, string value)
   	{
   		return s.EndsWith(value, ignoreCase: true, CultureInfo.InvariantCulture);
   	}

   	public static int IndexOfIgnoreCase(string str, string substr)
   	{
   		return str.IndexOf(substr, StringComparison.InvariantCultureIgnoreCase);
   	}

   	public static int IndexOfIgnoreCaseFrom(string str, string substr, int startIndex)
   	{
   		return str.IndexOf(substr, startIndex, StringComparison.InvariantCultureIgnoreCase);
   	}

   	public static int LastIndexOfIgnoreCase(string str, string substr)
   	{
   		return str.LastIndexOf(substr, StringComparison.InvariantCultureIgnoreCase);
   	}

   	public static int LastIndexOfIgnoreCaseFrom(string str, string substr, int startIndex)
   	{
   		return str.LastIndexOf(substr, startIndex, StringComparison.InvariantCultureIgnoreCase);
   	}

   	/// <summary>
   	/// Removes, then inserts at the same index: "abcdef", 1, 3, "X" gives "aXef".
   	/// </summary>
   	public static void ReplaceRange(StringBuilder sb, int startIndex, int length, string value)
   	{
   		sb.Remove(startIndex, length);
   		sb.Insert(startIndex, value);
   	}

   	public static void ReplaceRangeChars(StringBuilder sb, int startIndex, int length, char[] value, int valueStartIndex, int valueCount)
   	{
   		sb.Remove(startIndex, length);
   		sb.Insert(startIndex, value, valueStartIndex, valueCount);
   	}

   	/// <summary>
   	/// Builds the full string first, then cuts out the range.
   	/// </summary>
   	public static string SubstringOf(StringBuilder sb, int startIndex, int count)
   	{
   		return sb.ToString().Substring(startIndex, count);
   	}

   	/// <summary>
   	/// Copies every character; an empty builder yields an empty array.
   	/// </summary>
   	public static char[] ToCharArray(StringBuilder sb)
   	{
   		char[] chars3 = new char[sb.Length];
   		sb.CopyTo(0, chars3, 0, chars3.Length);
   		return chars3;
   	}

   	public static char[] CopyChars(StringBuilder sb, int startIndex, int charCount)
   	{
   		char[] chars3 = new char[charCount];
   		sb.CopyTo(startIndex, chars3, 0, charCount);
   		return chars3;
   	}

   	/// <summary>
   	/// Empty pieces are dropped: "a,,b," split on ',' gives a and b.
   	/// </summary>
   	public static string[] SplitNonEmpty(string s, char separator)
   	{
   		return s.Split(new char[1] { separator }, StringSplitOptions.RemoveEmptyEntries);
   	}

   	/// <summary>
   	/// Drops empty or whitespace-only pieces but keeps the rest untrimmed: "a, ,b " split on ','
   	/// gives "a" and "b ".
   	/// </summary>
   	public static string[] SplitTrimmed(string s, char separator)
   	{
   		List<string> values = new List<string>();
   		foreach (string word in s.Split(new char[1] { separator }))
   		{
   			if (!string.IsNullOrEmpty(word.Trim()))
   			{
   				values.Add(word);
   			}
   		}
   		return values.ToArray();
   	}

   	/// <summary>
   	/// RemoveEmptyEntries already drops empty pieces. The Trim check also drops whitespace-only
   	/// ones, again without trimming the pieces that are kept.
   	/// </summary>
   	public static string[] SplitByStringTrimmed(string s, string separator)
   	{
   		List<string> values = new List<string>();
   		foreach (string word in s.Split(new string[1] { separator }, StringSplitOptions.RemoveEmptyEntries))
   		{
   			if (!string.IsNullOrEmpty(word.Trim()))
   			{
   				values.Add(word);
   			}
   		}
   		return values.ToArray();
   	}
   }
