/*
 * Loads an embedded, line-based resource into two static lookup tables and answers queries against
 * them. One table maps a record's name to its record. The other maps each integer code to the
 * record or records that carry it. EnsureLoaded must run before any lookup: GetValues, GetKeys,
 * MapValue and ResolveCode never load the tables themselves, so until a load has happened they
 * return their empty-case results. BuildOutput turns the loaded tables into a six-section text
 * report. ClassifyKeyword sorts a string into a small integer class, first by exact matches and
 * then by a per-character cache.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed partial class CharacterMapper3
{
	/// <summary>
	/// Holds every table as static state, so all callers share one load, and a reload through
	/// EnsureLoaded replaces the contents for everyone.
	/// </summary>
	private sealed class LookupTables
	{
		/// <summary>
		/// Each record is filed here under the name it reports through GetName; GetValues and
		/// BuildOutput read its codes from here.
		/// </summary>
		private static readonly DefaultValueDictionary<string, LineRecord> entriesByKey = new DefaultValueDictionary<string, LineRecord>();

		/// <summary>
		/// Each value takes one of two shapes: a single LineRecord when only one record carries the
		/// code, or a List&lt;LineRecord&gt; once a second record carries it. The load loop and
		/// GetKeys both rely on exactly these two shapes.
		/// </summary>
		private static readonly DefaultValueDictionary<int, object> entriesByIndex = new DefaultValueDictionary<int, object>();

		/// <summary>
		/// Set only after a load has read the whole resource, so a failed load is retried on the
		/// next call.
		/// </summary>
		private static bool isLoaded = false;

		/// <summary>
		/// On a static method, Synchronized locks on the type object, so this method is serialized
		/// against any other code that locks on the type.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void EnsureLoaded()
		{
			if (isLoaded)
			{
				return;
			}
			// The tables are cleared before reading and the flag is set only after a complete load,
			// so a failure partway through is retried. The method is synchronized, so concurrent
			// first calls load once.
			entriesByKey.Clear();
			entriesByIndex.Clear();
			string resourceName = StringDecoder2.GetString(1581183865);
			// The resource is looked up in the assembly that contains this code, under a decoded
			// name and a decoded second argument.
			Stream stream = Environment2.OpenResource(resourceName, StringDecoder2.GetString(1581210390), Assembly.GetExecutingAssembly());
			using (stream)
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					while (!PdfUtility.AtEndOfStream(reader))
					{
						string line = reader.ReadLine();
						// Each line of the resource becomes one record; the record supplies both
						// the name key and the list of codes used below.
						LineRecord record = new LineRecord(line);
						entriesByKey.Add(record.GetName(), record);
						int[] codes = record.GetCodes();
						foreach (int code in codes)
						{
							// The first record for a code is stored directly. A second record
							// turns the entry into a list that keeps the earlier record first, and
							// later records are appended. For example, if record A carries 65 and
							// then record B carries 65, the entry becomes [A, B], and GetKeys(65)
							// returns A's name before B's.
							if (!entriesByIndex.ContainsKey(code))
							{
								entriesByIndex.Add(code, record);
								continue;
							}
							object existing = entriesByIndex[code];
							if (existing is LineRecord)
							{
								List<LineRecord> list = new List<LineRecord>();
								list.Add((LineRecord)existing);
								entriesByIndex[code] = list;
							}
							((List<LineRecord>)entriesByIndex[code]).Add(record);
						}
					}
				}
			}
			isLoaded = true;
		}

		public static string BuildOutput()
		{
			StringBuilder keyGroups = new StringBuilder();
			StringBuilder indexGroups = new StringBuilder();
			StringBuilder keyValues = new StringBuilder();
			StringBuilder keyFirstValues = new StringBuilder();
			StringBuilder indexKeys = new StringBuilder();
			StringBuilder indexFirstKeys = new StringBuilder();
			StringBuilder output = new StringBuilder();
			// SortedList keeps its keys in ascending order, so the report lists groups from the
			// smallest count to the largest. Both lists of names and codes keep the tables'
			// enumeration order within a group.
			SortedList<int, List<string>> keysByValueCount = new SortedList<int, List<string>>();
			SortedList<int, List<int>> indicesByKeyCount = new SortedList<int, List<int>>();
			foreach (string key in entriesByKey.Keys)
			{
				int[] values = entriesByKey[key].GetCodes();
				// Names with zero or one code are skipped, so only names carrying several codes
				// are grouped by how many they carry.
				if (values.Length <= 1)
				{
					continue;
				}
				List<string> keys;
				if (!keysByValueCount.ContainsKey(values.Length))
				{
					keys = new List<string>();
					keysByValueCount.Add(values.Length, keys);
				}
				else
				{
					keys = keysByValueCount[values.Length];
				}
				keys.Add(key);
			}
			foreach (int index in entriesByIndex.Keys)
			{
				string[] keys = GetKeys(index);
				// Likewise, only codes shared by two or more names are grouped here.
				if (keys.Length <= 1)
				{
					continue;
				}
				List<int> indices;
				if (!indicesByKeyCount.ContainsKey(keys.Length))
				{
					indices = new List<int>();
					indicesByKeyCount.Add(keys.Length, indices);
				}
				else
				{
					indices = indicesByKeyCount[keys.Length];
				}
				indices.Add(index);
			}
			// Each group is written as its members, one per line, followed by a line with the
			// group's count. The decoded strings supply the header, the per-item format and the
			// closing text.
			keyGroups.Append(StringDecoder2.GetString(1581183783));
			foreach (int count in keysByValueCount.Keys)
			{
				foreach (string key in keysByValueCount[count])
				{
					keyGroups.AppendLine(string.Empty);
					keyGroups.AppendFormat(StringDecoder2.GetString(1581183988), key);
				}
				keyGroups.AppendLine(string.Empty);
				keyGroups.AppendFormat(StringDecoder2.GetString(1581183902), count);
			}
			keyGroups.AppendFormat(StringDecoder2.GetString(1581183904));
			indexGroups.Append(StringDecoder2.GetString(1581183681));
			foreach (int count in indicesByKeyCount.Keys)
			{
				foreach (int index in indicesByKeyCount[count])
				{
					indexGroups.AppendLine(string.Empty);
					indexGroups.AppendFormat(StringDecoder2.GetString(1581183636), index);
				}
				indexGroups.AppendLine(string.Empty);
				indexGroups.AppendFormat(StringDecoder2.GetString(1581183674), count);
			}
			indexGroups.AppendFormat(StringDecoder2.GetString(1581186398));
			// For each name with several codes, writes the name and then each code with its
			// zero-based position. For example, codes {10, 20} are written as position 0 with 10
			// and position 1 with 20.
			keyValues.Append(StringDecoder2.GetString(1581186546));
			foreach (string key in entriesByKey.Keys)
			{
				int[] values = entriesByKey[key].GetCodes();
				if (values.Length <= 1)
				{
					continue;
				}
				keyValues.AppendLine(string.Empty);
				keyValues.AppendFormat(StringDecoder2.GetString(1581186061), key);
				keyValues.AppendLine(string.Empty);
				keyValues.AppendFormat(StringDecoder2.GetString(1581186068));
				for (int position = 0; position < values.Length; position++)
				{
					keyValues.AppendLine(string.Empty);
					keyValues.AppendFormat(StringDecoder2.GetString(1581186096), position);
					keyValues.AppendLine(string.Empty);
					keyValues.AppendFormat(StringDecoder2.GetString(1581186257), values[position]);
					keyValues.AppendLine(string.Empty);
					keyValues.AppendFormat(StringDecoder2.GetString(1581186180));
				}
				keyValues.AppendFormat(StringDecoder2.GetString(1581186213));
			}
			keyValues.AppendFormat(StringDecoder2.GetString(1581186904));
			keyFirstValues.Append(StringDecoder2.GetString(1581186856));
			foreach (string key in entriesByKey.Keys)
			{
				// Unlike the grouped sections, this one covers every name, including names with a
				// single code, and pairs each with its first code.
				keyFirstValues.AppendFormat(StringDecoder2.GetString(1581187061), key, GetValues(key)[0]);
			}
			keyFirstValues.AppendFormat(StringDecoder2.GetString(1581187004));
			// Same layout as the per-name section, but for each code shared by several names: it
			// lists those names by position, in the order their records were loaded.
			indexKeys.Append(StringDecoder2.GetString(1581186680));
			foreach (int index in entriesByIndex.Keys)
			{
				string[] keys = GetKeys(index);
				if (keys.Length <= 1)
				{
					continue;
				}
				indexKeys.AppendLine(string.Empty);
				indexKeys.AppendFormat(StringDecoder2.GetString(1581186807), index);
				indexKeys.AppendLine(string.Empty);
				indexKeys.AppendFormat(StringDecoder2.GetString(1581186714));
				for (int position = 0; position < keys.Length; position++)
				{
					indexKeys.AppendLine(string.Empty);
					indexKeys.AppendFormat(StringDecoder2.GetString(1581186096), position);
					indexKeys.AppendLine(string.Empty);
					indexKeys.AppendFormat(StringDecoder2.GetString(1581186742), keys[position]);
					indexKeys.AppendLine(string.Empty);
					indexKeys.AppendFormat(StringDecoder2.GetString(1581186180));
				}
				indexKeys.AppendFormat(StringDecoder2.GetString(1581185388));
			}
			indexKeys.AppendFormat(StringDecoder2.GetString(1581185286));
			indexFirstKeys.Append(StringDecoder2.GetString(1581185494));
			foreach (int index in entriesByIndex.Keys)
			{
				// Covers every code. A code present in the table always yields at least one name
				// from GetKeys, so index 0 exists.
				indexFirstKeys.AppendFormat(StringDecoder2.GetString(1581185443), index, GetKeys(index)[0]);
			}
			indexFirstKeys.AppendFormat(StringDecoder2.GetString(1581185130));
			// The three code-based sections come first, then the three name-based ones; this order
			// differs from the order in which the sections were built.
			output.AppendLine(indexGroups.ToString());
			output.AppendLine(indexKeys.ToString());
			output.AppendLine(indexFirstKeys.ToString());
			output.AppendLine(keyValues.ToString());
			output.AppendLine(keyGroups.ToString());
			output.AppendLine(keyFirstValues.ToString());
			return output.ToString();
		}

		/// <summary>
		/// An unknown name yields a one-element array holding 0. Callers that read element [0],
		/// such as MapValue, therefore get 0 rather than an exception.
		/// </summary>
		public static int[] GetValues(string addr)
		{
			if (!entriesByKey.ContainsKey(addr))
			{
				return new int[1];
			}
			return entriesByKey[addr].GetCodes();
		}

		/// <summary>
		/// Translates a number to a name through args, then returns the first code loaded for that
		/// name; a name not in the table gives 0.
		/// </summary>
		public static int MapValue(int key, BaseMap args)
		{
			return GetValues(args.GetName(key))[0];
		}

		/// <summary>
		/// The char is widened to its integer value to look up names carrying that code. Each name
		/// is tried in load order through args.GetCode, and the first non-negative result wins. If
		/// no name gives one, the result of the last name tried is returned, which may be negative.
		/// For example, names [X, Y] with GetCode results -1 and 5 return 5; with -1 and -1 they
		/// return -1. A code with no names returns 0.
		/// </summary>
		public static int ResolveCode(char key, BaseMap args)
		{
			string[] array = GetKeys(key);
			if (array.Length == 0)
			{
				return 0;
			}
			int i = 0;
			int num = 0;
			while (i < array.Length)
			{
				int num2 = args.GetCode(array[i]);
				num = num2;
				i++;
				if (num2 >= 0)
				{
					break;
				}
			}
			return num;
		}

		/// <summary>
		/// Returns names in the order their records were loaded, a one-element array for a single
		/// record, or an empty array for an unknown code. A new array is built on each call, so
		/// callers can change it without touching the table.
		/// </summary>
		public static string[] GetKeys(int addr)
		{
			if (entriesByIndex.ContainsKey(addr))
			{
				object obj = entriesByIndex[addr];
				if (obj is List<LineRecord>)
				{
					List<LineRecord> list = (List<LineRecord>)obj;
					string[] array = new string[list.Count];
					for (int i = 0; i < list.Count; i++)
					{
						array[i] = list[i].GetName();
					}
					return array;
				}
				return new string[1] { ((LineRecord)obj).GetName() };
			}
			return new string[0];
		}
	}

	/// <summary>
	/// Returns 2, 3 or 4 when the string exactly equals one of the decoded strings below. Otherwise
	/// it returns 1 if the character cache maps the string to a non-zero char, and 0 if not. A null
	/// string skips the matching and goes straight to the cache lookup.
	/// </summary>
	public static int ClassifyKeyword(string s)
	{
		if (s != null)
		{
			// The length, and then one character at a fixed position for that length, only narrow
			// the candidates. The full equality test decides the match, so a string that passes
			// both checks but differs elsewhere still falls through to the cache.
			switch (s.Length)
			{
			case 20:
				switch (s[9])
				{
				case 'i':
					if (s == StringDecoder2.GetString(1580583697))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580541157))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580540618))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580588104))
					{
						return 2;
					}
					break;
				case 'p':
					if (s == StringDecoder2.GetString(1580540981))
					{
						return 2;
					}
					break;
				}
				break;
			case 15:
				switch (s[5])
				{
				case 'i':
					if (s == StringDecoder2.GetString(1580541097))
					{
						return 2;
					}
					break;
				case 'e':
					if (s == StringDecoder2.GetString(1580541931))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580543386) || s == StringDecoder2.GetString(1580541825) || s == StringDecoder2.GetString(1580543044))
					{
						return 2;
					}
					break;
				case 'b':
					if (s == StringDecoder2.GetString(1580540285))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580541821))
					{
						return 2;
					}
					break;
				case 'o':
					if (s == StringDecoder2.GetString(1580541767))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580541887))
					{
						return 2;
					}
					break;
				case 'm':
					if (s == StringDecoder2.GetString(1580540231))
					{
						return 2;
					}
					break;
				}
				break;
			case 14:
				switch (s[4])
				{
				case 'h':
					if (s == StringDecoder2.GetString(1580540212) || s == StringDecoder2.GetString(1580540974) || s == StringDecoder2.GetString(1580541150))
					{
						return 2;
					}
					break;
				case 'i':
					if (s == StringDecoder2.GetString(1580541648))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580540368))
					{
						return 2;
					}
					break;
				case 'o':
					if (s == StringDecoder2.GetString(1580541580))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580541608))
					{
						return 2;
					}
					break;
				case 'l':
					if (s == StringDecoder2.GetString(1580540479))
					{
						return 2;
					}
					break;
				case 'e':
					if (s == StringDecoder2.GetString(1580540184))
					{
						return 2;
					}
					break;
				}
				break;
			case 16:
				switch (s[6])
				{
				case 'e':
					if (s == StringDecoder2.GetString(1580543847))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580543775))
					{
						return 2;
					}
					break;
				case 'i':
					if (s == StringDecoder2.GetString(1580542995))
					{
						return 2;
					}
					break;
				case 'b':
					if (s == StringDecoder2.GetString(1580541746))
					{
						return 2;
					}
					break;
				case 'o':
					if (s == StringDecoder2.GetString(1580540848) || s == StringDecoder2.GetString(1580543179))
					{
						return 2;
					}
					// Strings in the same length and character bucket can fall into different
					// classes, so each comparison here carries its own return value.
					if (s == StringDecoder2.GetString(1580540804))
					{
						return 3;
					}
					break;
				case 'u':
					if (s == StringDecoder2.GetString(1580588532))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580543799))
					{
						return 2;
					}
					break;
				case 'm':
					if (s == StringDecoder2.GetString(1580541722))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580588204) || s == StringDecoder2.GetString(1580588254) || s == StringDecoder2.GetString(1580543203))
					{
						return 2;
					}
					break;
				}
				break;
			case 9:
				switch (s[5])
				{
				case 'i':
					if (s == StringDecoder2.GetString(1580541081))
					{
						return 2;
					}
					break;
				case 'e':
					if (s == StringDecoder2.GetString(1580541915))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580541937))
					{
						return 2;
					}
					break;
				case 'o':
					if (s == StringDecoder2.GetString(1580541111))
					{
						return 2;
					}
					break;
				case 'b':
					if (s == StringDecoder2.GetString(1580540269))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580541805))
					{
						return 2;
					}
					break;
				case 'm':
					if (s == StringDecoder2.GetString(1580541623))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580541871))
					{
						return 2;
					}
					break;
				}
				break;
			case 19:
				switch (s[5])
				{
				case 'l':
					if (s == StringDecoder2.GetString(1580588157))
					{
						return 2;
					}
					break;
				case 'k':
					if (s == StringDecoder2.GetString(1580540667))
					{
						return 2;
					}
					break;
				case 'f':
					if (s == StringDecoder2.GetString(1580589044))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580583768))
					{
						// This bucket gives the only match that returns 4.
						return 4;
					}
					break;
				case 'd':
					if (s == StringDecoder2.GetString(1580588855))
					{
						return 2;
					}
					break;
				case 't':
					if (s == StringDecoder2.GetString(1580541563) || s == StringDecoder2.GetString(1580541481))
					{
						return 2;
					}
					break;
				}
				break;
			case 8:
				switch (s[4])
				{
				case 'a':
					if (s == StringDecoder2.GetString(1580541595))
					{
						return 2;
					}
					break;
				case 'i':
					if (s == StringDecoder2.GetString(1580541635))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580540355))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580540199))
					{
						return 2;
					}
					break;
				case 'e':
					if (s == StringDecoder2.GetString(1580540171))
					{
						return 2;
					}
					break;
				case 'o':
					if (s == StringDecoder2.GetString(1580541695))
					{
						return 2;
					}
					break;
				}
				break;
			case 22:
				switch (s[0])
				{
				case 't':
					if (s == StringDecoder2.GetString(1580583513))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580588869))
					{
						return 2;
					}
					break;
				case 'l':
					if (s == StringDecoder2.GetString(1580540845))
					{
						return 3;
					}
					break;
				}
				break;
			case 17:
				switch (s[6])
				{
				case 'u':
					if (s == StringDecoder2.GetString(1580543820))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580543130))
					{
						return 2;
					}
					break;
				}
				break;
			case 10:
				switch (s[6])
				{
				case 'e':
					if (s == StringDecoder2.GetString(1580543828))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580543780))
					{
						return 2;
					}
					break;
				case 'o':
					if (s == StringDecoder2.GetString(1580543032) || s == StringDecoder2.GetString(1580540917))
					{
						return 2;
					}
					break;
				case 'b':
					if (s == StringDecoder2.GetString(1580541731))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580543756))
					{
						return 2;
					}
					break;
				case 'i':
					if (s == StringDecoder2.GetString(1580542976))
					{
						return 2;
					}
					break;
				case 'm':
					if (s == StringDecoder2.GetString(1580541707))
					{
						return 2;
					}
					break;
				case 'a':
					if (s == StringDecoder2.GetString(1580543184))
					{
						return 2;
					}
					break;
				}
				break;
			case 13:
				switch (s[9])
				{
				case 'a':
					if (s == StringDecoder2.GetString(1580541551))
					{
						return 2;
					}
					break;
				case 'e':
					if (s == StringDecoder2.GetString(1580541469))
					{
						return 2;
					}
					break;
				case 'h':
					if (s == StringDecoder2.GetString(1580540655))
					{
						return 2;
					}
					break;
				}
				break;
			case 11:
				switch (s[6])
				{
				case 'a':
					if (s == StringDecoder2.GetString(1580543112))
					{
						return 2;
					}
					break;
				case 'u':
					if (s == StringDecoder2.GetString(1580543138))
					{
						return 2;
					}
					break;
				}
				break;
			case 21:
				switch (s[10])
				{
				case 'p':
					if (s == StringDecoder2.GetString(1580543392))
					{
						return 2;
					}
					break;
				case 's':
					if (s == StringDecoder2.GetString(1580543058))
					{
						return 2;
					}
					break;
				}
				break;
			case 24:
				switch (s[7])
				{
				case 'k':
					if (s == StringDecoder2.GetString(1580583827))
					{
						return 3;
					}
					break;
				case 'j':
					if (s == StringDecoder2.GetString(1580583922))
					{
						return 3;
					}
					break;
				}
				break;
			}
		}
		// Reached by every string that matched none of the cases above, including strings whose
		// length has no case.
		if (ReadCharLocked(s) != 0)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Every cache lookup from this method runs under syncLock, so concurrent callers reach the
	/// cache one at a time.
	/// </summary>
	public static char ReadCharLocked(string s)
	{
		lock (syncLock)
		{
			return CharTranslationCache.Lookup(s);
		}
	}

	/// <summary>
	/// Loads the tables if needed, then formats them. After a successful load, EnsureLoaded returns
	/// at once, so repeated reports reuse the same tables.
	/// </summary>
	public static string BuildReport()
	{
		LookupTables.EnsureLoaded();
		return LookupTables.BuildOutput();
	}
}
