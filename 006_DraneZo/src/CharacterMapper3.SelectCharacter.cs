/*
 * Maps a name to one character of a short string, looked up in a table built from numeric ids, and
 * falls back to ReadCharLocked for names the table lacks. SelectCharacter checks the table first.
 * The nested class fills the table by passing each id to StringDecoder2.GetString and storing the
 * name it returns against that id's character string, so the table's keys depend on what that
 * decoder returns.
 */
using System.Collections.Generic;

internal sealed partial class CharacterMapper3 {
	/// <summary>
	/// Returns characters[index] for a known name, '\0' when the index falls outside that name's
	/// string, and otherwise defers to ReadCharLocked. For a two-character entry, index 1 yields
	/// the second character, while index 2 or -1 yields '\0'.
	/// </summary>
	public static char SelectCharacter(string name, int index) {
		string characters;
		// The null test is needed because Dictionary.TryGetValue throws on a null key, so a null
		// name goes straight to ReadCharLocked.
		if (name != null && SelectionTable.Map.TryGetValue(name, out characters)) {
			if (index >= 0 && index < characters.Length) {
				return characters[index];
			}
			// A known name with an out-of-range index ends here and never reaches the fallback.
			return '\0';
		}
		return ReadCharLocked(name);
	}

	/// <summary>
	/// Holds the lookup table that every call to SelectCharacter shares.
	/// </summary>
	private static class SelectionTable {
		/// <summary>
		/// Set once, when the nested class is initialized, so Build runs a single time.
		/// </summary>
		internal static readonly Dictionary<string, string> Map = Build();

		private static Dictionary<string, string> Build() {
			var map = new Dictionary<string, string>();
			Add(map, 1580583697, "\uFEE7\uFEEC");
			Add(map, 1580541097, "\u05E8\u05B4");
			Add(map, 1580541931, "\u05E8\u05B6");
			Add(map, 1580540212, "\u05E7\u05B0");
			Add(map, 1580541608, "\u05E7\u05B7");
			Add(map, 1580540848, "\u05DC\u05B9");
			Add(map, 1580543386, "\u05D3\u05B2");
			Add(map, 1580541157, "\u05E8\u05B1");
			Add(map, 1580541111, "\u05E8\u05B9");
			Add(map, 1580541081, "\u05E8\u05B4");
			Add(map, 1580541563, "\u05E7\u05B2");
			Add(map, 1580540285, "\u05E7\u05BB");
			Add(map, 1580541825, "\u05E8\u05B0");
			Add(map, 1580541648, "\u05E7\u05B4");
			Add(map, 1580540355, "\u05E7\u05B5");
			Add(map, 1580540368, "\u05E7\u05B5");
			Add(map, 1580541580, "\u05E7\u05B9");
			Add(map, 1580541746, "\u05E8\u05BB");
			Add(map, 1580583513, "\uFB7C\uFEE4");
			Add(map, 1580543820, "\u05D3\u05BB");
			Add(map, 1580543847, "\u05D3\u05B6");
			Add(map, 1580543799, "\u05D3\u05B5");
			Add(map, 1580543179, "\u05D3\u05B9");
			Add(map, 1580543828, "\u05D3\u05B6");
			Add(map, 1580540618, "\u05DA\u05B8");
			Add(map, 1580540184, "\u05E7\u05B6");
			Add(map, 1580543780, "\u05D3\u05B5");
			Add(map, 1580541551, "\u05E7\u05B2");
			Add(map, 1580541469, "\u05E7\u05B1");
			Add(map, 1580543032, "\u05D3\u05B9");
			Add(map, 1580588855, "\u0621\u064C");
			Add(map, 1580540974, "\u05E8\u05B2");
			Add(map, 1580541937, "\u05E8\u05B0");
			Add(map, 1580588204, "\u0621\u064E");
			Add(map, 1580541821, "\u05E8\u05B7");
			Add(map, 1580543112, "\u05D3\u05B8");
			Add(map, 1580540479, "\u05DA\u05B8");
			Add(map, 1580541635, "\u05E7\u05B4");
			Add(map, 1580540655, "\u05DA\u05B0");
			Add(map, 1580541481, "\u05E7\u05B1");
			Add(map, 1580543775, "\u05D3\u05B0");
			Add(map, 1580541915, "\u05E8\u05B6");
			Add(map, 1580543130, "\u05D3\u05B8");
			Add(map, 1580588157, "\u0621\u0650");
			Add(map, 1580540917, "\u05DC\u05B9");
			Add(map, 1580541767, "\u05E8\u05B9");
			Add(map, 1580541595, "\u05E7\u05B7");
			Add(map, 1580543044, "\u05D3\u05B1");
			Add(map, 1580541731, "\u05E8\u05BB");
			Add(map, 1580543392, "\u05D3\u05B2");
			Add(map, 1580543756, "\u05D3\u05B0");
			Add(map, 1580540269, "\u05E7\u05BB");
			Add(map, 1580540199, "\u05E7\u05B0");
			Add(map, 1580541623, "\u05E7\u05B8");
			Add(map, 1580540667, "\u05DA\u05B0");
			Add(map, 1580542976, "\u05D3\u05B4");
			Add(map, 1580589044, "\u0621\u064B");
			Add(map, 1580583827, "\uFEDF\uFEE4\uFEA8");
			Add(map, 1580543138, "\u05D3\u05BB");
			Add(map, 1580540171, "\u05E7\u05B6");
			Add(map, 1580588532, "\u0621\u0652");
			Add(map, 1580541150, "\u05E8\u05B1");
			Add(map, 1580541707, "\u05E8\u05B8");
			Add(map, 1580541805, "\u05E8\u05B7");
			Add(map, 1580588869, "\u0621\u064D");
			Add(map, 1580588254, "\u0621\u064F");
			Add(map, 1580541695, "\u05E7\u05B9");
			Add(map, 1580540804, "\u05DC\u05B9\u05BC");
			Add(map, 1580588104, "\u0651\u064B");
			Add(map, 1580583922, "\uFEDF\uFEE4\uFEA0");
			Add(map, 1580540981, "\u05E8\u05B2");
			Add(map, 1580543058, "\u05D3\u05B1");
			Add(map, 1580541887, "\u05E8\u05B5");
			Add(map, 1580541722, "\u05E8\u05B8");
			Add(map, 1580543203, "\u05D3\u05B7");
			Add(map, 1580543184, "\u05D3\u05B7");
			Add(map, 1580540845, "\u05DC\u05B9\u05BC");
			Add(map, 1580540231, "\u05E7\u05B8");
			Add(map, 1580583768, "\u0631\uFEF3\uFE8E\u0644");
			Add(map, 1580541871, "\u05E8\u05B5");
			Add(map, 1580542995, "\u05D3\u05B4");
			return map;
		}

		/// <summary>
		/// Ids whose decoded name is null are dropped. When two ids decode to the same name, the
		/// first entry wins and later ones are skipped, where a plain Dictionary.Add would throw.
		/// </summary>
		private static void Add(Dictionary<string, string> map, int nameId, string characters) {
			string name = StringDecoder2.GetString(nameId);
			if (name != null && !map.ContainsKey(name)) {
				map.Add(name, characters);
			}
		}
	}
}
