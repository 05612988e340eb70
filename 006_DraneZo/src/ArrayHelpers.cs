/*
 * Static array utilities: element-wise equality tests, byte formatting through a pooled
 * StringBuilder, binary search over an index-and-length range, byte fill and prefix comparison,
 * asserting comparisons that throw InvalidOperationException at the first difference, and resizing
 * copies. The methods keep no state beyond the two shared empty arrays. Only FormatBytes checks
 * its array for null.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these methods rather than into them.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static class ArrayHelpers
{
	/// <summary>
	/// Shared zero-length instances; with no elements, nothing written through one caller's
	/// reference can reach another.
	/// </summary>
	public static readonly byte[] EmptyBytes = new byte[0];

	public static readonly string[] EmptyStrings = new string[0];

	/// <summary>
	/// Length is compared first so the loop never indexes past the shorter array; two empty arrays
	/// compare equal.
	/// </summary>
	public static bool ArraysEqual(char[] first, char[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool ArraysEqual(byte[] first, byte[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool ArraysEqual(int[] first, int[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Uses exact != per element, so any NaN makes the arrays unequal while 0f and -0f count as
	/// equal.
	/// </summary>
	public static bool ArraysEqual(float[] first, float[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// String != compares contents ordinally, not references, and two null elements count as equal.
	/// </summary>
	public static bool ArraysEqual(string[] first, string[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A null array yields the table string instead of throwing; otherwise every byte of the array
	/// is formatted.
	/// </summary>
	public static string FormatBytes(byte[] data)
	{
		if (data != null)
		{
			return FormatBytes(data, 0, data.Length);
		}
		return StringTable5.Lookup(-844773461);
	}

	/// <summary>
	/// Appends one formatted piece per byte from offset to offset+count-1, so a count of zero or
	/// less appends nothing. The builder goes back to the pool only after ToString has taken its
	/// content.
	/// </summary>
	public static string FormatBytes(byte[] data, int offset, int count)
	{
		if (data == null)
		{
			return StringTable5.Lookup(-844773461);
		}
		StringBuilder stringBuilder = StringBuilderPool.Acquire();
		while (count > 0)
		{
			stringBuilder.AppendFormat(StringTable5.Lookup(-844773456), data[offset]);
			offset++;
			count--;
		}
		string result = stringBuilder.ToString();
		StringBuilderPool.Release(stringBuilder);
		return result;
	}

	///<Description>Similar to Array.BinarySearch - with the difference that it can be called with an index plus length range</Description>
	public static int BinarySearch(int[] values, int index, int length, int value)
	{
		// Example: values {1,3,5,7}, index 0, length 4, value 4. Mid 1 holds 3, so i becomes 2;
		// mid 2 holds 5, so num becomes 1. The loop ends and ~2 (-3) is returned, encoding the
		// insertion point as Array.BinarySearch does.
		int i = index;
		int num = index + length - 1;
		while (i <= num)
		{
			// Addition binds tighter than >>, so this is (i + num) / 2 for non-negative sums.
			int num2 = i + num >> 1;
			int num3 = values[num2];
			if (num3 == value)
			{
				return num2;
			}
			if (num3 < value)
			{
				i = num2 + 1;
			}
			else
			{
				num = num2 - 1;
			}
		}
		return ~i;
	}

	///<Description>Set the value of each byte in the specified region of the specified array</Description>
	public static void FillBytes(byte[] dst, byte val, int index, int size)
	{
		// Writes dst[index] through dst[index+size-1]; a size of zero or less writes nothing.
		for (int i = 0; i < size; i++)
		{
			dst[i + index] = val;
		}
	}

	///<Description>Compare byte regions</Description>
	public static bool PrefixEquals(byte[] l, byte[] r, int len)
	{
		// Checks only the first len elements, so both arrays need at least len items; anything
		// past len is ignored.
		for (int i = 0; i < len; i++)
		{
			if (l[i] != r[i])
			{
				return false;
			}
		}
		return true;
	}

	///<Description>Compare 2 arrays, and throw an exception describing the difference if they are unequal</Description>
	public static void AssertEqual(char[] expected, char[] actual)
	{
		// The shared prefix is checked before the lengths, so a differing element is reported even
		// when the lengths also differ.
		int val = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < val; i++)
		{
			if (expected[i] != actual[i])
			{
				throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775358), i, expected[i], actual[i]));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775401), expected.Length, actual.Length));
		}
	}

	///<Description>Compare 2 arrays, and throw an exception describing the difference if they are unequal</Description>
	public static void AssertEqual(byte[] expected, byte[] actual)
	{
		int val = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < val; i++)
		{
			if (expected[i] != actual[i])
			{
				throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775358), i, expected[i], actual[i]));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775401), expected.Length, actual.Length));
		}
	}

	///<Description>Compare 2 arrays, and throw an exception describing the difference if they are unequal</Description>
	public static void AssertEqual(short[] expected, short[] actual)
	{
		int val = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < val; i++)
		{
			if (expected[i] != actual[i])
			{
				throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775358), i, expected[i], actual[i]));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775401), expected.Length, actual.Length));
		}
	}

	///<Description>Compare 2 arrays, and throw an exception describing the difference if they are unequal</Description>
	public static void AssertEqual(float[] expected, float[] actual, float tol)
	{
		// The tolerance is absolute. A NaN difference never exceeds it, because any comparison
		// with NaN is false.
		int val = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < val; i++)
		{
			if (Math.Abs(expected[i] - actual[i]) > tol)
			{
				throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775225), i, expected[i], actual[i], tol));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844775401), expected.Length, actual.Length));
		}
	}

	///<summary>Expand (or contract) an element to have the specified length</summary>
	public static byte[] CopyBytes(byte[] source, int size)
	{
		// The new array starts zero-filled, so growing pads with zeros. A 3-byte source with size
		// 5 copies 3 bytes and leaves the last 2 at zero; size 2 keeps only the first 2.
		var val = new byte[size];
		if (size > source.Length)
		{
			size = source.Length;
		}
		Array.Copy(source, val, size);
		return val;
	}

	/// <summary>
	/// Copies the list into a new array of the same count, keeping the order.
	/// </summary>
	public static int[] ToIntArray(IList<int> l)
	{
		var val = new int[l.Count];
		for (int i = 0; i < val.Length; i++)
		{
			val[i] = l[i];
		}
		return val;
	}
}
