using System;
using System.Collections.Generic;

internal static partial class Config2
{
	internal static class WordLists
	{
		/// <summary>
		/// BaseWords plus ExtraWords plus two more words, sorted: 44 + 8 + 2 = 54 entries.
		/// Duplicates are kept.
		/// </summary>
		public static readonly string[] SortedWords;

		/// <summary>
		/// SortedWords plus AdditionalWords, re-sorted: 54 + 12 = 66 entries.
		/// </summary>
		public static readonly string[] AllSortedWords;

		/// <summary>
		/// Sorted in place by the static constructor, so readers see it in sorted order, not in
		/// declaration order.
		/// </summary>
		public static readonly string[] BaseWords;

		private static readonly string[] ExtraWords;

		private static readonly string[] AdditionalWords;

		static WordLists()
		{
			string[] baseWords = new string[44]
			{
				StringDecoder2.GetString(1580435372), StringDecoder2.GetString(1580435381), StringDecoder2.GetString(1580435016), StringDecoder2.GetString(1580435038), StringDecoder2.GetString(1580435045), StringDecoder2.GetString(1580435064), StringDecoder2.GetString(1580434956), StringDecoder2.GetString(1580434972), StringDecoder2.GetString(1580434989), StringDecoder2.GetString(1580435000),
				StringDecoder2.GetString(1580435150), StringDecoder2.GetString(1580592362), StringDecoder2.GetString(1580435158), StringDecoder2.GetString(1580435172), StringDecoder2.GetString(1580435194), StringDecoder2.GetString(1580435083), StringDecoder2.GetString(1580435088), StringDecoder2.GetString(1580435107), StringDecoder2.GetString(1580433742), StringDecoder2.GetString(1580433758),
				StringDecoder2.GetString(1580433774), StringDecoder2.GetString(1580433785), StringDecoder2.GetString(1580433672), StringDecoder2.GetString(1580433688), StringDecoder2.GetString(1580433705), StringDecoder2.GetString(1580433721), StringDecoder2.GetString(1580372642), StringDecoder2.GetString(1580658565), StringDecoder2.GetString(1580433886), StringDecoder2.GetString(1580433875),
				StringDecoder2.GetString(1580433889), StringDecoder2.GetString(1580433910), StringDecoder2.GetString(1580486689), StringDecoder2.GetString(1580433812), StringDecoder2.GetString(1580433835), StringDecoder2.GetString(1580487058), StringDecoder2.GetString(1580633946), StringDecoder2.GetString(1580433849), StringDecoder2.GetString(1580486674), StringDecoder2.GetString(1580433487),
				StringDecoder2.GetString(1580433501), StringDecoder2.GetString(1580433516), StringDecoder2.GetString(1580433507), StringDecoder2.GetString(1580433420)
			};
			// BaseWords and baseWords are the same array, so the Array.Sort below also reorders
			// this field.
			BaseWords = baseWords;
			string[] extraWords = new string[8]
			{
				StringDecoder2.GetString(1580435360), StringDecoder2.GetString(1580488331), StringDecoder2.GetString(1580435138), StringDecoder2.GetString(1580372662), StringDecoder2.GetString(1580375364), StringDecoder2.GetString(1580435103), StringDecoder2.GetString(1580433793), StringDecoder2.GetString(1580681050)
			};
			ExtraWords = extraWords;
			string[] additionalWords = new string[12]
			{
				StringDecoder2.GetString(1580440310), StringDecoder2.GetString(1580440193), StringDecoder2.GetString(1580440211), StringDecoder2.GetString(1580440252), StringDecoder2.GetString(1580488351), StringDecoder2.GetString(1580459343), StringDecoder2.GetString(1580459357), StringDecoder2.GetString(1580459344), StringDecoder2.GetString(1580459361), StringDecoder2.GetString(1580459382),
				StringDecoder2.GetString(1580459271), StringDecoder2.GetString(1580459285)
			};
			AdditionalWords = additionalWords;
			// Uses the default string comparer, which is culture-sensitive. A binary search over
			// these arrays has to use the same comparer.
			Array.Sort(baseWords);
			List<string> list = new List<string>();
			list.AddRange(BaseWords);
			list.AddRange(ExtraWords);
			list.Add(StringDecoder2.GetString(1580375381));
			list.Add(StringDecoder2.GetString(1580375394));
			list.Sort();
			// ToArray takes a copy, so the words added to the list afterwards do not reach
			// SortedWords.
			string[] sortedWords = list.ToArray();
			list.AddRange(AdditionalWords);
			// A second full sort is needed because the additional words are appended after the
			// sorted block.
			list.Sort();
			string[] allWords = list.ToArray();
			SortedWords = sortedWords;
			AllSortedWords = allWords;
		}
	}
}
