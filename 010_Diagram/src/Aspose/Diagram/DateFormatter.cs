/*
 * Maps indexes to strings in two fixed tables and maps strings back to indexes only for the first
 * table. Both tables are filled once from StringTable when the class initializes. GetName reads
 * the first table and GetCode the second. Each returns an empty string for an index outside its
 * table instead of throwing.
 */
using System;
using Aspose.Diagram;

namespace Aspose.Diagram
{
	/// <summary>
	/// Class for handling macro strings
	/// </summary>
	internal static class DateFormatter
	{

        /// <summary>
        /// 31 entries; an index into this table is what GetName takes and what IndexOfName returns.
        /// </summary>
        private static readonly string[] linkMacroStrings = 
		{
			StringTable.GetString2(-231284182), StringTable.GetString2(-231284173),StringTable.GetString2(-231284200),StringTable.GetString2(-231283989),StringTable.GetString2(-231283978) ,StringTable.GetString2(-231284030), StringTable.GetString2(-231284056), StringTable.GetString2(-231284033),
			StringTable.GetString2(-231284088), StringTable.GetString2(-231284073) ,StringTable.GetString2(-231284355),  StringTable.GetString2(-231284402), StringTable.GetString2(-231284388),StringTable.GetString2(-231284437), StringTable.GetString2(-231284431),StringTable.GetString2(-231284478),StringTable.GetString2(-231284464),
			StringTable.GetString2(-231284255), StringTable.GetString2(-231284276),	StringTable.GetString2(-231284285), StringTable.GetString2(-231284308), StringTable.GetString2(-231284296),StringTable.GetString2(-231284342), StringTable.GetString2(-231284331), StringTable.GetString2(-231284634),
			StringTable.GetString2(-231284613), StringTable.GetString2(-231284662), StringTable.GetString2(-231284642),StringTable.GetString2(-231284691), StringTable.GetString2(-231284701), StringTable.GetString2(-231283895)
		};
		
		
		/// <summary>
		/// Also 31 entries, read only through GetCode; no reverse lookup exists for this table.
		/// </summary>
		private static readonly string[] linkCellStrings = {
													  StringTable.GetString2(-231362409), StringTable.GetString2(-231278406),StringTable.GetString2(-231284681),StringTable.GetString2(-231284727),StringTable.GetString2(-231284733),
													  StringTable.GetString2(-231284715), StringTable.GetString2(-231278452), StringTable.GetString2(-231278740), StringTable.GetString2(-231284497), StringTable.GetString2(-231284510),
													  StringTable.GetString2(-231284491), StringTable.GetString2(-231284536), StringTable.GetString2(-231284541), StringTable.GetString2(-231284522), StringTable.GetString2(-231284567),
													  StringTable.GetString2(-231284548), StringTable.GetString2(-231284553), StringTable.GetString2(-231284598), StringTable.GetString2(-231284579), StringTable.GetString2(-231284592),
													  StringTable.GetString2(-231301269), StringTable.GetString2(-231301250), StringTable.GetString2(-231301263), StringTable.GetString2(-231301308), StringTable.GetString2(-231301281),
													  StringTable.GetString2(-231301294), StringTable.GetString2(-231301339), StringTable.GetString2(-231301320), StringTable.GetString2(-231301325), StringTable.GetString2(-231301370),
													  StringTable.GetString2(-231471193)
												  };

		/// <summary>
		/// Gets Link macro string according to index.
		/// </summary>
		/// <param name="index">An index to specify which macro string to get.</param>
		/// <returns>Macro string.</returns>
		internal static string GetName(int index)
		{
			// Negative or too-large indexes, e.g. 31, give an empty string.
			if(index <0 || index >= linkMacroStrings.Length)
				return string.Empty;
			return linkMacroStrings[index];
		}

		/// <summary>
		/// Gets Link cell string according to index.
		/// </summary>
		/// <param name="index">An index to specify which cell string to get.</param>
		/// <returns>Cell string.</returns>
		internal static string GetCode(int index)
		{
			if(index <0 || index >= linkCellStrings.Length)
				return string.Empty;
			return linkCellStrings[index];
		}

		/// <summary>
		/// Obtains index value by the given string.
		/// </summary>
		/// <param name="str">String to be evaluated.</param>
		/// <returns>Index.</returns>
		internal static int IndexOfName(string str)
		{
			// A null string is treated like one that is not found.
			if(str == null) return -1;
			// Linear, case-sensitive ordinal comparison; if a string appears twice, the first
			// index is returned.
			for(int i=0;i<linkMacroStrings.Length;i++)
			{
				if(linkMacroStrings[i].Equals(str))
					return i;
			}
			return -1;
		}
		
	}
}
