/*
 * Interns names so that equal text, whether passed as a string or a char range, returns one stored
 * string instance. Entries sit in chained buckets chosen by hash & mask, and the table doubles
 * when full. The hash is seeded with Environment.TickCount, so bucket placement differs between
 * instances but stays consistent within one.
 */
using System;

namespace Aspose.Cells.Json
{
	/// <summary>
	/// A simple, hash-based name table.
	/// </summary>
	internal class JsonNameTable
	{
		// hashtable
		private JsonNameEntry[] entries;

		/// <summary>
		/// Bucket count minus one, kept at 2^n-1 (31, 63, 127…) so hash &amp; mask is a valid
		/// index.
		/// </summary>
		private int mask = 31;

		private int count;

		private int hashCodeRandomizer;

		private class JsonNameEntry
		{
			internal readonly string str;

			internal readonly int hashCode;

			internal JsonNameEntry next;

			public JsonNameEntry(string str, int hashCode, JsonNameEntry next)
			{
				this.str = str;
				this.hashCode = hashCode;
				this.next = next;
			}
		}

		public JsonNameTable()
		{
			entries = new JsonNameEntry[mask + 1];
			hashCodeRandomizer = Environment.TickCount;
		}

		/// <summary>
		/// Null and empty keys return string.Empty and are never stored.
		/// </summary>
		public string Add(string key)
		{
			if (key == null)
			{
				return string.Empty;
			}
			int length = key.Length;
			if (length == 0)
			{
				return string.Empty;
			}
			int num = length + hashCodeRandomizer;
			for (int i = 0; i < key.Length; i++)
			{
				num += (num << 7) ^ (int)key[i];
			}
			num -= num >> 17;
			num -= num >> 11;
			num -= num >> 5;
			// The stored hash is compared first, so the text compare runs only on real candidates.
			for (JsonNameEntry jsonNameEntry = entries[num & mask]; jsonNameEntry != null; jsonNameEntry = jsonNameEntry.next)
			{
				if (jsonNameEntry.hashCode == num && jsonNameEntry.str.Equals(key))
				{
					return jsonNameEntry.str;
				}
			}
			return AddEntry(key, num);
		}

		/// <summary>
		/// Computes the same hash as Add(string) for the same characters, so both overloads find
		/// each other's entries; a string is allocated only for a new name.
		/// </summary>
		public string Add(char[] key, int start, int len)
		{
			if (len == 0)
			{
				return string.Empty;
			}
			int num = len + hashCodeRandomizer;
			num += (num << 7) ^ (int)key[start];
			int num2 = start + len;
			for (int i = start + 1; i < num2; i++)
			{
				num += (num << 7) ^ (int)key[i];
			}
			num -= num >> 17;
			num -= num >> 11;
			num -= num >> 5;
			for (JsonNameEntry jsonNameEntry = entries[num & mask]; jsonNameEntry != null; jsonNameEntry = jsonNameEntry.next)
			{
				if (jsonNameEntry.hashCode == num && TextEquals(jsonNameEntry.str, key, start, len))
				{
					return jsonNameEntry.str;
				}
			}
			return AddEntry(new string(key, start, len), num);
		}

		private string AddEntry(string str, int hashCode)
		{
			int num = hashCode & mask;
			JsonNameEntry jsonNameEntry = new JsonNameEntry(str, hashCode, entries[num]);
			entries[num] = jsonNameEntry;
			// count is checked before the increment, so the 32nd entry in 32 buckets triggers
			// growth to 64, and the 64th entry triggers growth to 128.
			if (count++ == mask)
			{
				Expand();
			}
			return jsonNameEntry.str;
		}

		/// <summary>
		/// Relinks every entry into twice as many buckets using its stored hash. Order within a
		/// chain may reverse, which lookups ignore.
		/// </summary>
		private void Expand()
		{
			int num = mask * 2 + 1;
			JsonNameEntry[] array = entries;
			JsonNameEntry[] array2 = new JsonNameEntry[num + 1];
			for (int i = 0; i < array.Length; i++)
			{
				JsonNameEntry next;
				for (JsonNameEntry jsonNameEntry = array[i]; jsonNameEntry != null; jsonNameEntry = next)
				{
					int num2 = jsonNameEntry.hashCode & num;
					next = jsonNameEntry.next;
					jsonNameEntry.next = array2[num2];
					array2[num2] = jsonNameEntry;
				}
			}
			entries = array2;
			mask = num;
		}

		private static bool TextEquals(string str1, char[] str2, int str2Start, int str2Length)
		{
			if (str1.Length != str2Length)
			{
				return false;
			}
			for (int i = 0; i < str1.Length; i++)
			{
				if (str1[i] != str2[str2Start + i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
