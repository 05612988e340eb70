/*
 * Holds a table from integer codes to text, which PopulateEntries fills from pairs whose keys are
 * octal digit strings parsed into ints. Lookups through the CodeMap indexer return null for an
 * absent code instead of throwing. Every write path here (AddEntry, the indexer setter and
 * AddEncodedEntry) replaces an existing entry rather than failing on a duplicate key. Nothing in
 * this class adds entries until PopulateEntries is called, so lookups before that find nothing.
 */
using System.Collections.Generic;

/// <summary>
/// Deriving from Dictionary keeps every dictionary member reachable. That includes Add, which,
/// unlike the methods here, throws when a code is already present.
/// </summary>
internal sealed class CodeMap : Dictionary<int, string>
{
	/// <summary>
	/// Has the same effect as the indexer setter: it adds the code, or replaces its text if the
	/// code is already there.
	/// </summary>
	public void AddEntry(int code, string text)
	{
		base[code] = text;
	}

	/// <summary>
	/// IndexerName makes this indexer appear as Entry in metadata. Because it is declared new, it
	/// hides the Dictionary indexer only when the static type is CodeMap; code holding a
	/// Dictionary&lt;int, string&gt; reference still gets the base indexer, which throws on a
	/// missing key.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Entry")]
	public new string this[int code]
	{
		get
		{
			// Checking ContainsKey first turns a miss into null. A stored null text also reads
			// back as null, so callers cannot tell the two cases apart through this getter.
			if (!ContainsKey(code))
			{
				return null;
			}
			return base[code];
		}
		set
		{
			// Plain assignment, so a new code is added and an existing one is overwritten.
			base[code] = value;
		}
	}

	/// <summary>
	/// Registers each fixed pair in turn, and both lookups of a call run before AddEncodedEntry
	/// parses the key. Because writes overwrite, calling this again just rewrites the same entries.
	/// If two key strings parse to the same int, such as "17" and "017" (both 15), the later call
	/// wins.
	/// </summary>
	public void PopulateEntries()
	{
		// If a key fails to parse, the exception stops the method at that call and the pairs
		// stored so far stay in the map, leaving the table partly filled.
		AddEncodedEntry(StringTable5.Lookup(-844779762), StringTable5.Lookup(-844735328));
		AddEncodedEntry(StringTable5.Lookup(-844779756), StringTable5.Lookup(-844883006));
		AddEncodedEntry(StringTable5.Lookup(-844779750), StringTable5.Lookup(-844735383));
		AddEncodedEntry(StringTable5.Lookup(-844779744), StringTable5.Lookup(-844881923));
		AddEncodedEntry(StringTable5.Lookup(-844695366), StringTable5.Lookup(-844728932));
		AddEncodedEntry(StringTable5.Lookup(-844779722), StringTable5.Lookup(-844882043));
		AddEncodedEntry(StringTable5.Lookup(-844779716), StringTable5.Lookup(-844882035));
		AddEncodedEntry(StringTable5.Lookup(-844779582), StringTable5.Lookup(-844882027));
		AddEncodedEntry(StringTable5.Lookup(-844779576), StringTable5.Lookup(-844882019));
		AddEncodedEntry(StringTable5.Lookup(-844779554), StringTable5.Lookup(-844737606));
		AddEncodedEntry(StringTable5.Lookup(-844698977), StringTable5.Lookup(-844882011));
		AddEncodedEntry(StringTable5.Lookup(-844779548), StringTable5.Lookup(-844882003));
		AddEncodedEntry(StringTable5.Lookup(-844779542), StringTable5.Lookup(-844881995));
		AddEncodedEntry(StringTable5.Lookup(-844779536), StringTable5.Lookup(-844882969));
		AddEncodedEntry(StringTable5.Lookup(-844779642), StringTable5.Lookup(-844881987));
		AddEncodedEntry(StringTable5.Lookup(-844696338), StringTable5.Lookup(-844883899));
		AddEncodedEntry(StringTable5.Lookup(-844779636), StringTable5.Lookup(-844883891));
		AddEncodedEntry(StringTable5.Lookup(-844696788), StringTable5.Lookup(-844882947));
		AddEncodedEntry(StringTable5.Lookup(-844779630), StringTable5.Lookup(-844882966));
		AddEncodedEntry(StringTable5.Lookup(-844696443), StringTable5.Lookup(-844735391));
		AddEncodedEntry(StringTable5.Lookup(-844779624), StringTable5.Lookup(-844883883));
		AddEncodedEntry(StringTable5.Lookup(-844779602), StringTable5.Lookup(-844714477));
		AddEncodedEntry(StringTable5.Lookup(-844779596), StringTable5.Lookup(-844883875));
		AddEncodedEntry(StringTable5.Lookup(-844696418), StringTable5.Lookup(-844883867));
		AddEncodedEntry(StringTable5.Lookup(-844779590), StringTable5.Lookup(-844883859));
		AddEncodedEntry(StringTable5.Lookup(-844781504), StringTable5.Lookup(-844883851));
		AddEncodedEntry(StringTable5.Lookup(-844781482), StringTable5.Lookup(-844883843));
		AddEncodedEntry(StringTable5.Lookup(-844781476), StringTable5.Lookup(-844883963));
		AddEncodedEntry(StringTable5.Lookup(-844781470), StringTable5.Lookup(-844883955));
		AddEncodedEntry(StringTable5.Lookup(-844696397), StringTable5.Lookup(-844883947));
		AddEncodedEntry(StringTable5.Lookup(-844781464), StringTable5.Lookup(-844883722));
		AddEncodedEntry(StringTable5.Lookup(-844781442), StringTable5.Lookup(-844883307));
		AddEncodedEntry(StringTable5.Lookup(-844781564), StringTable5.Lookup(-844661882));
		AddEncodedEntry(StringTable5.Lookup(-844781558), StringTable5.Lookup(-844882379));
		AddEncodedEntry(StringTable5.Lookup(-844696236), StringTable5.Lookup(-844883768));
		AddEncodedEntry(StringTable5.Lookup(-844781552), StringTable5.Lookup(-844883627));
		AddEncodedEntry(StringTable5.Lookup(-844699001), StringTable5.Lookup(-844882189));
		AddEncodedEntry(StringTable5.Lookup(-844696548), StringTable5.Lookup(-844881930));
		AddEncodedEntry(StringTable5.Lookup(-844781530), StringTable5.Lookup(-844752831));
		AddEncodedEntry(StringTable5.Lookup(-844781524), StringTable5.Lookup(-844883925));
		AddEncodedEntry(StringTable5.Lookup(-844696144), StringTable5.Lookup(-844724930));
		AddEncodedEntry(StringTable5.Lookup(-844781518), StringTable5.Lookup(-844883786));
		AddEncodedEntry(StringTable5.Lookup(-844693593), StringTable5.Lookup(-844883642));
		AddEncodedEntry(StringTable5.Lookup(-844781512), StringTable5.Lookup(-844883939));
		AddEncodedEntry(StringTable5.Lookup(-844781362), StringTable5.Lookup(-844883909));
		AddEncodedEntry(StringTable5.Lookup(-844781356), StringTable5.Lookup(-844883121));
		AddEncodedEntry(StringTable5.Lookup(-844781350), StringTable5.Lookup(-844883341));
		AddEncodedEntry(StringTable5.Lookup(-844781344), StringTable5.Lookup(-844715193));
		AddEncodedEntry(StringTable5.Lookup(-844781322), StringTable5.Lookup(-844883157));
		AddEncodedEntry(StringTable5.Lookup(-844781316), StringTable5.Lookup(-844883079));
		AddEncodedEntry(StringTable5.Lookup(-844697542), StringTable5.Lookup(-844883597));
		AddEncodedEntry(StringTable5.Lookup(-844781438), StringTable5.Lookup(-844883303));
		AddEncodedEntry(StringTable5.Lookup(-844698629), StringTable5.Lookup(-844882138));
		AddEncodedEntry(StringTable5.Lookup(-844781432), StringTable5.Lookup(-844882295));
		AddEncodedEntry(StringTable5.Lookup(-844697365), StringTable5.Lookup(-844883661));
		AddEncodedEntry(StringTable5.Lookup(-844691681), StringTable5.Lookup(-844883714));
		AddEncodedEntry(StringTable5.Lookup(-844695702), StringTable5.Lookup(-844883531));
		AddEncodedEntry(StringTable5.Lookup(-844781410), StringTable5.Lookup(-844883528));
		AddEncodedEntry(StringTable5.Lookup(-844781404), StringTable5.Lookup(-844883101));
		AddEncodedEntry(StringTable5.Lookup(-844699085), StringTable5.Lookup(-844882416));
		AddEncodedEntry(StringTable5.Lookup(-844781398), StringTable5.Lookup(-844883117));
		AddEncodedEntry(StringTable5.Lookup(-844781392), StringTable5.Lookup(-844883055));
		AddEncodedEntry(StringTable5.Lookup(-844781242), StringTable5.Lookup(-844883834));
		AddEncodedEntry(StringTable5.Lookup(-844698652), StringTable5.Lookup(-844882163));
		AddEncodedEntry(StringTable5.Lookup(-844781236), StringTable5.Lookup(-844883243));
		AddEncodedEntry(StringTable5.Lookup(-844696982), StringTable5.Lookup(-844883137));
		AddEncodedEntry(StringTable5.Lookup(-844781230), StringTable5.Lookup(-844883550));
		AddEncodedEntry(StringTable5.Lookup(-844781224), StringTable5.Lookup(-844881969));
		AddEncodedEntry(StringTable5.Lookup(-844781202), StringTable5.Lookup(-844882323));
		AddEncodedEntry(StringTable5.Lookup(-844781196), StringTable5.Lookup(-844883612));
		AddEncodedEntry(StringTable5.Lookup(-844781190), StringTable5.Lookup(-844883826));
		AddEncodedEntry(StringTable5.Lookup(-844781312), StringTable5.Lookup(-844751087));
		AddEncodedEntry(StringTable5.Lookup(-844781290), StringTable5.Lookup(-844882066));
		AddEncodedEntry(StringTable5.Lookup(-844781284), StringTable5.Lookup(-844751044));
		// Within this class, order among these calls matters only for keys that parse to the same
		// int; otherwise they could be rearranged without changing the final map.
		AddEncodedEntry(StringTable5.Lookup(-844697390), StringTable5.Lookup(-844883680));
		AddEncodedEntry(StringTable5.Lookup(-844698869), StringTable5.Lookup(-844882087));
		AddEncodedEntry(StringTable5.Lookup(-844781278), StringTable5.Lookup(-844883703));
		AddEncodedEntry(StringTable5.Lookup(-844781272), StringTable5.Lookup(-844755262));
		AddEncodedEntry(StringTable5.Lookup(-844781250), StringTable5.Lookup(-844880817));
		AddEncodedEntry(StringTable5.Lookup(-844781116), StringTable5.Lookup(-844883327));
		AddEncodedEntry(StringTable5.Lookup(-844698698), StringTable5.Lookup(-844881965));
		AddEncodedEntry(StringTable5.Lookup(-844781110), StringTable5.Lookup(-844883473));
		AddEncodedEntry(StringTable5.Lookup(-844781104), StringTable5.Lookup(-844883398));
		AddEncodedEntry(StringTable5.Lookup(-844697459), StringTable5.Lookup(-844883461));
		AddEncodedEntry(StringTable5.Lookup(-844781082), StringTable5.Lookup(-844883561));
		AddEncodedEntry(StringTable5.Lookup(-844781076), StringTable5.Lookup(-844726521));
		AddEncodedEntry(StringTable5.Lookup(-844781070), StringTable5.Lookup(-844883189));
		AddEncodedEntry(StringTable5.Lookup(-844781064), StringTable5.Lookup(-844725259));
		AddEncodedEntry(StringTable5.Lookup(-844781170), StringTable5.Lookup(-844723101));
		AddEncodedEntry(StringTable5.Lookup(-844696288), StringTable5.Lookup(-844883818));
		AddEncodedEntry(StringTable5.Lookup(-844781164), StringTable5.Lookup(-844751692));
		AddEncodedEntry(StringTable5.Lookup(-844781158), StringTable5.Lookup(-844715329));
		AddEncodedEntry(StringTable5.Lookup(-844698723), StringTable5.Lookup(-844882118));
		AddEncodedEntry(StringTable5.Lookup(-844781152), StringTable5.Lookup(-844883038));
		AddEncodedEntry(StringTable5.Lookup(-844781130), StringTable5.Lookup(-844752823));
		AddEncodedEntry(StringTable5.Lookup(-844781124), StringTable5.Lookup(-844883268));
		AddEncodedEntry(StringTable5.Lookup(-844696262), StringTable5.Lookup(-844752808));
		AddEncodedEntry(StringTable5.Lookup(-844780990), StringTable5.Lookup(-844882159));
		AddEncodedEntry(StringTable5.Lookup(-844780984), StringTable5.Lookup(-844882431));
		AddEncodedEntry(StringTable5.Lookup(-844780962), StringTable5.Lookup(-844728643));
		AddEncodedEntry(StringTable5.Lookup(-844696651), StringTable5.Lookup(-844883016));
		AddEncodedEntry(StringTable5.Lookup(-844697004), StringTable5.Lookup(-844883176));
		AddEncodedEntry(StringTable5.Lookup(-844780956), StringTable5.Lookup(-844882247));
		AddEncodedEntry(StringTable5.Lookup(-844780950), StringTable5.Lookup(-844882999));
		AddEncodedEntry(StringTable5.Lookup(-844780944), StringTable5.Lookup(-844883068));
		AddEncodedEntry(StringTable5.Lookup(-844781050), StringTable5.Lookup(-844883019));
		AddEncodedEntry(StringTable5.Lookup(-844781044), StringTable5.Lookup(-844730138));
		AddEncodedEntry(StringTable5.Lookup(-844697238), StringTable5.Lookup(-844883357));
		AddEncodedEntry(StringTable5.Lookup(-844698912), StringTable5.Lookup(-844882220));
		AddEncodedEntry(StringTable5.Lookup(-844699202), StringTable5.Lookup(-844882204));
		AddEncodedEntry(StringTable5.Lookup(-844781038), StringTable5.Lookup(-844882397));
		AddEncodedEntry(StringTable5.Lookup(-844698953), StringTable5.Lookup(-844882275));
		AddEncodedEntry(StringTable5.Lookup(-844781032), StringTable5.Lookup(-844883384));
		AddEncodedEntry(StringTable5.Lookup(-844694869), StringTable5.Lookup(-844883226));
		AddEncodedEntry(StringTable5.Lookup(-844781010), StringTable5.Lookup(-844882300));
		AddEncodedEntry(StringTable5.Lookup(-844781004), StringTable5.Lookup(-844883810));
		AddEncodedEntry(StringTable5.Lookup(-844780998), StringTable5.Lookup(-844881947));
		AddEncodedEntry(StringTable5.Lookup(-844780864), StringTable5.Lookup(-844883212));
		AddEncodedEntry(StringTable5.Lookup(-844780842), StringTable5.Lookup(-844882320));
		AddEncodedEntry(StringTable5.Lookup(-844780836), StringTable5.Lookup(-844883439));
		AddEncodedEntry(StringTable5.Lookup(-844780830), StringTable5.Lookup(-844883502));
		AddEncodedEntry(StringTable5.Lookup(-844780824), StringTable5.Lookup(-844883410));
		AddEncodedEntry(StringTable5.Lookup(-844696197), StringTable5.Lookup(-844883738));
		AddEncodedEntry(StringTable5.Lookup(-844780802), StringTable5.Lookup(-844882235));
		AddEncodedEntry(StringTable5.Lookup(-844707405), StringTable5.Lookup(-844883450));
		AddEncodedEntry(StringTable5.Lookup(-844780924), StringTable5.Lookup(-844883516));
		AddEncodedEntry(StringTable5.Lookup(-844696103), StringTable5.Lookup(-844728657));
		AddEncodedEntry(StringTable5.Lookup(-844697159), StringTable5.Lookup(-844883084));
		AddEncodedEntry(StringTable5.Lookup(-844780918), StringTable5.Lookup(-844883802));
		AddEncodedEntry(StringTable5.Lookup(-844780912), StringTable5.Lookup(-844730233));
		AddEncodedEntry(StringTable5.Lookup(-844780890), StringTable5.Lookup(-844882134));
		AddEncodedEntry(StringTable5.Lookup(-844780884), StringTable5.Lookup(-844882055));
		AddEncodedEntry(StringTable5.Lookup(-844780878), StringTable5.Lookup(-844882061));
		AddEncodedEntry(StringTable5.Lookup(-844780872), StringTable5.Lookup(-844882272));
		AddEncodedEntry(StringTable5.Lookup(-844699130), StringTable5.Lookup(-844727106));
		AddEncodedEntry(StringTable5.Lookup(-844780722), StringTable5.Lookup(-844883592));
		AddEncodedEntry(StringTable5.Lookup(-844780716), StringTable5.Lookup(-844727583));
		AddEncodedEntry(StringTable5.Lookup(-844780710), StringTable5.Lookup(-844882091));
		AddEncodedEntry(StringTable5.Lookup(-844697204), StringTable5.Lookup(-844883288));
		AddEncodedEntry(StringTable5.Lookup(-844780704), StringTable5.Lookup(-844882097));
		AddEncodedEntry(StringTable5.Lookup(-844780682), StringTable5.Lookup(-844723039));
		AddEncodedEntry(StringTable5.Lookup(-844780676), StringTable5.Lookup(-844725274));
		AddEncodedEntry(StringTable5.Lookup(-844696191), StringTable5.Lookup(-844728473));
		AddEncodedEntry(StringTable5.Lookup(-844780798), StringTable5.Lookup(-844726934));
		AddEncodedEntry(StringTable5.Lookup(-844696168), StringTable5.Lookup(-844726322));
		AddEncodedEntry(StringTable5.Lookup(-844780792), StringTable5.Lookup(-844726311));
		AddEncodedEntry(StringTable5.Lookup(-844780770), StringTable5.Lookup(-844883686));
		AddEncodedEntry(StringTable5.Lookup(-844780764), StringTable5.Lookup(-844883794));
		// After this last pair the map holds one entry per distinct parsed key. That is fewer than
		// the number of calls only when keys collide.
		AddEncodedEntry(StringTable5.Lookup(-844698766), StringTable5.Lookup(-844882252));
	}

	/// <summary>
	/// Stores text under the integer value of octalCode read as base 8. The string form of the key
	/// is not kept, only the number it parses to.
	/// </summary>
	protected void AddEncodedEntry(string octalCode, string text)
	{
		// Base-8 parsing turns "101" into 65 and "777" into 511. Convert.ToInt32 throws
		// FormatException on a digit 8 or 9 or any other non-octal character. It also reads an
		// eleven-digit value with the top bit set as two's complement, so "37777777777" gives -1.
		int key = System.Convert.ToInt32(octalCode, 8);
		// Uses indexer assignment, not Add, so a repeated key replaces the earlier text instead of
		// throwing.
		base[key] = text;
	}
}
