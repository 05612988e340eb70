/*
 * Holds a fixed table of names, each fetched from StringTable2 by numeric key when the type
 * initializes, and lists that gather subsets of those names. Every field is static readonly. The
 * lists hold references to the same strings as the Name fields, so a name repeated across lists is
 * defined once. Many lists overlap or nest inside one another. readonly fixes only the list
 * references: each List<string> stays mutable and is shared by every caller.
 */
using System.Collections.Generic;

/// <summary>
/// The public constructor builds an instance with no state of its own, since every member is
/// static.
/// </summary>
internal sealed class XbrlNames {
	public XbrlNames()
	{
	}

	/// <summary>
	/// Each NameN comes from its own numeric key. The suffix N follows declaration order and says
	/// nothing about the keys' order.
	/// </summary>
	public static readonly string Name0 = StringTable2.GetString(1901476569);

	public static readonly string Name1 = StringTable2.GetString(1901498381);

	public static readonly string Name2 = StringTable2.GetString(1901502422);

	public static readonly string Name3 = StringTable2.GetString(1901498422);

	public static readonly string Name4 = StringTable2.GetString(1901476551);

	public static readonly string Name5 = StringTable2.GetString(1901571155);

	public static readonly string Name6 = StringTable2.GetString(1901476592);

	public static readonly string Name7 = StringTable2.GetString(1901476606);

	public static readonly string Name8 = StringTable2.GetString(1901527883);

	public static readonly string Name9 = StringTable2.GetString(1901476589);

	public static readonly string Name10 = StringTable2.GetString(1901476507);

	public static readonly string Name11 = StringTable2.GetString(1901476488);

	public static readonly string Name12 = StringTable2.GetString(1901476537);

	public static readonly string Name13 = StringTable2.GetString(1901476514);

	public static readonly string Name14 = StringTable2.GetString(1901476435);

	public static readonly string Name15 = StringTable2.GetString(1901524153);

	public static readonly string Name16 = StringTable2.GetString(1901476445);

	public static readonly string Name17 = StringTable2.GetString(1901476423);

	public static readonly string Name18 = StringTable2.GetString(1901476465);

	public static readonly string Name19 = StringTable2.GetString(1901476472);

	public static readonly string Name20 = StringTable2.GetString(1901476451);

	public static readonly string Name21 = StringTable2.GetString(1901476458);

	public static readonly string Name22 = StringTable2.GetString(1901476372);

	public static readonly string Name23 = StringTable2.GetString(1901476355);

	public static readonly string Name24 = StringTable2.GetString(1901476367);

	public static readonly string Name25 = StringTable2.GetString(1901476413);

	public static readonly string Name26 = StringTable2.GetString(1901476393);

	public static readonly string Name27 = StringTable2.GetString(1901476308);

	public static readonly string Name28 = StringTable2.GetString(1901528374);

	public static readonly string Name29 = StringTable2.GetString(1901476291);

	public static readonly string Name30 = StringTable2.GetString(1901476301);

	public static readonly string Name31 = StringTable2.GetString(1901476343);

	public static readonly string Name32 = StringTable2.GetString(1901464273);

	public static readonly string Name33 = StringTable2.GetString(1901476324);

	public static readonly string Name34 = StringTable2.GetString(1901536807);

	public static readonly string Name35 = StringTable2.GetString(1901476242);

	public static readonly string Name36 = StringTable2.GetString(1901476227);

	public static readonly string Name37 = StringTable2.GetString(1901476239);

	public static readonly string Name38 = StringTable2.GetString(1901476283);

	public static readonly string Name39 = StringTable2.GetString(1901476263);

	public static readonly string Name40 = StringTable2.GetString(1901552058);

	public static readonly string Name41 = StringTable2.GetString(1901524023);

	public static readonly string Name42 = StringTable2.GetString(1901551953);

	public static readonly string Name43 = StringTable2.GetString(1901476179);

	public static readonly string Name44 = StringTable2.GetString(1901476191);

	public static readonly string Name45 = StringTable2.GetString(1901476170);

	public static readonly string Name46 = StringTable2.GetString(1901531944);

	public static readonly string Name47 = StringTable2.GetString(1901465142);

	public static readonly string Name48 = StringTable2.GetString(1901476219);

	public static readonly string Name49 = StringTable2.GetString(1901476198);

	public static readonly string Name50 = StringTable2.GetString(1901476119);

	public static readonly string Name51 = StringTable2.GetString(1901461983);

	public static readonly string Name52 = StringTable2.GetString(1901476098);

	public static readonly string Name53 = StringTable2.GetString(1901464937);

	public static readonly string Name54 = StringTable2.GetString(1901476144);

	public static readonly string Name55 = StringTable2.GetString(1901476158);

	public static readonly string Name56 = StringTable2.GetString(1901583906);

	public static readonly string Name57 = StringTable2.GetString(1901476136);

	public static readonly string Name58 = StringTable2.GetString(1901476057);

	public static readonly string Name59 = StringTable2.GetString(1901476032);

	public static readonly string Name60 = StringTable2.GetString(1901476043);

	public static readonly string Name61 = StringTable2.GetString(1901476082);

	public static readonly string Name62 = StringTable2.GetString(1901476093);

	public static readonly string Name63 = StringTable2.GetString(1901476068);

	public static readonly string Name64 = StringTable2.GetString(1901528457);

	public static readonly string Name65 = StringTable2.GetString(1901476079);

	public static readonly string Name66 = StringTable2.GetString(1901528491);

	public static readonly string Name67 = StringTable2.GetString(1901475993);

	public static readonly string Name68 = StringTable2.GetString(1901475970);

	public static readonly string Name69 = StringTable2.GetString(1901528497);

	public static readonly string Name70 = StringTable2.GetString(1901537038);

	public static readonly string Name71 = StringTable2.GetString(1901475981);

	public static readonly string Name72 = StringTable2.GetString(1901476025);

	public static readonly string Name73 = StringTable2.GetString(1901528505);

	public static readonly string Name74 = StringTable2.GetString(1901583391);

	public static readonly string Name75 = StringTable2.GetString(1901476004);

	public static readonly string Name76 = StringTable2.GetString(1901475921);

	public static readonly string Name77 = StringTable2.GetString(1901475932);

	public static readonly string Name78 = StringTable2.GetString(1901475915);

	public static readonly string Name79 = StringTable2.GetString(1901549178);

	public static readonly string Name80 = StringTable2.GetString(1901475960);

	public static readonly string Name81 = StringTable2.GetString(1901464957);

	public static readonly string Name82 = StringTable2.GetString(1901475945);

	public static readonly string Name83 = StringTable2.GetString(1901475860);

	public static readonly string Name84 = StringTable2.GetString(1901475840);

	public static readonly string Name85 = StringTable2.GetString(1901475852);

	public static readonly string Name86 = StringTable2.GetString(1901475899);

	public static readonly string Name87 = StringTable2.GetString(1901475879);

	public static readonly string Name88 = StringTable2.GetString(1901475886);

	public static readonly string Name89 = StringTable2.GetString(1901471705);

	public static readonly string Name90 = StringTable2.GetString(1901471680);

	public static readonly string Name91 = StringTable2.GetString(1901471691);

	public static readonly string Name92 = StringTable2.GetString(1901471730);

	public static readonly string Name93 = StringTable2.GetString(1901553551);

	public static readonly string Name94 = StringTable2.GetString(1901471741);

	public static readonly string Name95 = StringTable2.GetString(1901471721);

	public static readonly string Name96 = StringTable2.GetString(1901471640);

	public static readonly string Name97 = StringTable2.GetString(1901531330);

	public static readonly string Name98 = StringTable2.GetString(1901471616);

	public static readonly string Name99 = StringTable2.GetString(1901540089);

	public static readonly string Name100 = StringTable2.GetString(1901471665);

	public static readonly string Name101 = StringTable2.GetString(1901471674);

	public static readonly string Name102 = StringTable2.GetString(1901464464);

	public static readonly string Name103 = StringTable2.GetString(1901471657);

	public static readonly string Name104 = StringTable2.GetString(1901464925);

	public static readonly string Name105 = StringTable2.GetString(1901471570);

	public static readonly string Name106 = StringTable2.GetString(1901524201);

	public static readonly string Name107 = StringTable2.GetString(1901471580);

	public static readonly string Name108 = StringTable2.GetString(1901553614);

	public static readonly string Name109 = StringTable2.GetString(1901461736);

	public static readonly string Name110 = StringTable2.GetString(1901499516);

	public static readonly string Name111 = StringTable2.GetString(1901471558);

	public static readonly string Name112 = StringTable2.GetString(1901471604);

	public static readonly string Name113 = StringTable2.GetString(1901471614);

	public static readonly string Name114 = StringTable2.GetString(1901471594);

	public static readonly string Name115 = StringTable2.GetString(1901471508);

	public static readonly string Name116 = StringTable2.GetString(1901471490);

	public static readonly string Name117 = StringTable2.GetString(1901471536);

	public static readonly string Name118 = StringTable2.GetString(1901471548);

	public static readonly string Name119 = StringTable2.GetString(1901471535);

	public static readonly string Name120 = StringTable2.GetString(1901471450);

	public static readonly string Name121 = StringTable2.GetString(1901471432);

	public static readonly string Name122 = StringTable2.GetString(1901502455);

	public static readonly string Name123 = StringTable2.GetString(1901471479);

	public static readonly string Name124 = StringTable2.GetString(1901471458);

	public static readonly string Name125 = StringTable2.GetString(1901471378);

	public static readonly string Name126 = StringTable2.GetString(1901471391);

	public static readonly string Name127 = StringTable2.GetString(1901471372);

	public static readonly string Name128 = StringTable2.GetString(1901471416);

	public static readonly string Name129 = StringTable2.GetString(1901471399);

	public static readonly string Name130 = StringTable2.GetString(1901541908);

	public static readonly string Name131 = StringTable2.GetString(1901471313);

	public static readonly string Name132 = StringTable2.GetString(1901471322);

	public static readonly string Name133 = StringTable2.GetString(1901471300);

	public static readonly string Name134 = StringTable2.GetString(1901471310);

	public static readonly string Name135 = StringTable2.GetString(1901465071);

	public static readonly string Name136 = StringTable2.GetString(1901471355);

	public static readonly string Name137 = StringTable2.GetString(1901471337);

	public static readonly string Name138 = StringTable2.GetString(1901471251);

	public static readonly string Name139 = StringTable2.GetString(1901502230);

	public static readonly string Name140 = StringTable2.GetString(1901471261);

	public static readonly string Name141 = StringTable2.GetString(1901502434);

	public static readonly string Name142 = StringTable2.GetString(1901471244);

	public static readonly string Name143 = StringTable2.GetString(1901502313);

	public static readonly string Name144 = StringTable2.GetString(1901502263);

	public static readonly string Name145 = StringTable2.GetString(1901502146);

	public static readonly string Name146 = StringTable2.GetString(1901502136);

	public static readonly string Name147 = StringTable2.GetString(1901542582);

	public static readonly string Name148 = StringTable2.GetString(1901501958);

	public static readonly string Name149 = StringTable2.GetString(1901570836);

	public static readonly string Name150 = StringTable2.GetString(1901501892);

	public static readonly string Name151 = StringTable2.GetString(1901471294);

	/// <summary>
	/// Name152 is read with the same key as Name122.
	/// </summary>
	public static readonly string Name152 = StringTable2.GetString(1901502455);

	public static readonly string Name153 = StringTable2.GetString(1901502120);

	public static readonly string Name154 = StringTable2.GetString(1901543939);

	public static readonly string Name155 = StringTable2.GetString(1901543845);

	public static readonly string Name156 = StringTable2.GetString(1901543765);

	public static readonly string Name157 = StringTable2.GetString(1901570998);

	public static readonly string Name158 = StringTable2.GetString(1901543863);

	public static readonly string Name159 = StringTable2.GetString(1901543950);

	public static readonly string Name160 = StringTable2.GetString(1901543978);

	public static readonly string Name161 = StringTable2.GetString(1901502038);

	public static readonly string Name162 = StringTable2.GetString(1901502019);

	public static readonly string Name163 = StringTable2.GetString(1901502065);

	public static readonly string Name164 = StringTable2.GetString(1901502076);

	public static readonly string Name165 = StringTable2.GetString(1901501968);

	public static readonly string Name166 = StringTable2.GetString(1901502183);

	public static readonly string Name167 = StringTable2.GetString(1901502197);

	public static readonly string Name168 = StringTable2.GetString(1901501945);

	public static readonly string Name169 = StringTable2.GetString(1901501927);

	public static readonly string Name170 = StringTable2.GetString(1901549168);

	/// <summary>
	/// Static initializers run in textual order, so every group must stay below the Name fields it
	/// lists; moved above them, it would capture null entries. Group0 has 44 entries. It holds all
	/// six names of Group9 as one run in the same order, and every name of Group15.
	/// </summary>
	internal static readonly List<string> Group0 = new List<string>{
		Name64,
		Name65,
		Name95,
		Name2,
		Name106,
		Name110,
		Name67,
		Name62,
		Name93,
		Name60,
		Name63,
		Name68,
		Name23,
		Name3,
		Name108,
		Name69,
		Name112,
		Name61,
		Name59,
		Name89,
		Name88,
		Name90,
		Name87,
		Name92,
		Name91,
		Name111,
		Name12,
		Name4,
		Name75,
		Name58,
		Name46,
		Name55,
		Name15,
		Name70,
		Name71,
		Name47,
		Name66,
		Name72,
		Name16,
		Name17,
		Name36,
		Name74,
		Name73,
		Name14
	};

	/// <summary>
	/// Four names. Name2, Name106 and Name3 are also in Group0. Name1 and Name2 recur in Group20
	/// and Group26.
	/// </summary>
	internal static readonly List<string> Group1 = new List<string>
	{
		Name1,
		Name2,
		Name106,
		Name3
	};

	/// <summary>
	/// Nine names, including all three of Group13. Name24 is also in Group12.
	/// </summary>
	internal static readonly List<string> Group2 = new List<string>
	{
		Name101,
		Name52,
		Name43,
		Name24,
		Name127,
		Name126,
		Name76,
		Name45,
		Name44
	};

	/// <summary>
	/// Nine names. Group4 has the same set except Name7 in place of Name31.
	/// </summary>
	internal static readonly List<string> Group3 = new List<string>
	{
		Name8,
		Name79,
		Name4,
		Name5,
		Name11,
		Name31,
		Name97,
		Name98,
		Name6
	};

	/// <summary>
	/// Holds every name of Group5 and of Group8.
	/// </summary>
	internal static readonly List<string> Group4 = new List<string>
	{
		Name79,
		Name4,
		Name7,
		Name8,
		Name5,
		Name97,
		Name98,
		Name6,
		Name11
	};

	/// <summary>
	/// Four names, all found in both Group3 and Group4.
	/// </summary>
	internal static readonly List<string> Group5 = new List<string>
	{
		Name79,
		Name97,
		Name98,
		Name6
	};

	/// <summary>
	/// Five names. Name106 and Name23 are also in Group0, and Name44 in Group2 and Group13.
	/// </summary>
	internal static readonly List<string> Group6 = new List<string>
	{
		Name106,
		Name100,
		Name23,
		Name44,
		Name107
	};

	/// <summary>
	/// None of these four names appears in any other group.
	/// </summary>
	internal static readonly List<string> Group7 = new List<string>
	{
		Name13,
		Name25,
		Name85,
		Name86
	};

	/// <summary>
	/// Six names, a subset of both Group3 and Group4.
	/// </summary>
	internal static readonly List<string> Group8 = new List<string>
	{
		Name8,
		Name79,
		Name98,
		Name4,
		Name11,
		Name6
	};

	/// <summary>
	/// The same six names in the same order as a run inside Group0. A change here may need matching
	/// there.
	/// </summary>
	internal static readonly List<string> Group9 = new List<string>
	{
		Name89,
		Name88,
		Name90,
		Name87,
		Name92,
		Name91
	};

	/// <summary>
	/// 25 names. Group11 is this list without Name59, Name101, Name111 and Name55, with Name103
	/// placed earlier.
	/// </summary>
	internal static readonly List<string> Group10 = new List<string>
	{
		Name58,
		Name59,
		Name60,
		Name49,
		Name101,
		Name118,
		Name119,
		Name116,
		Name117,
		Name95,
		Name110,
		Name115,
		Name48,
		Name109,
		Name104,
		Name52,
		Name111,
		Name121,
		Name122,
		Name114,
		Name120,
		Name12,
		Name123,
		Name103,
		Name55
	};

	/// <summary>
	/// 21 names, every one also in Group10.
	/// </summary>
	internal static readonly List<string> Group11 = new List<string>
	{
		Name58,
		Name60,
		Name49,
		Name118,
		Name119,
		Name116,
		Name117,
		Name95,
		Name110,
		Name115,
		Name48,
		Name109,
		Name104,
		Name52,
		Name103,
		Name121,
		Name122,
		Name114,
		Name120,
		Name12,
		Name123
	};

	/// <summary>
	/// Name22 and Name26 appear in no other group; Name24 is shared with Group2.
	/// </summary>
	internal static readonly List<string> Group12 = new List<string>
	{
		Name22,
		Name24,
		Name26
	};

	/// <summary>
	/// All three names are also in Group2.
	/// </summary>
	internal static readonly List<string> Group13 = new List<string>
	{
		Name43,
		Name44,
		Name45
	};

	/// <summary>
	/// Name115 comes from Group10 and Group11, and Name93 and Name46 from Group0.
	/// </summary>
	internal static readonly List<string> Group14 = new List<string>
	{
		Name115,
		Name93,
		Name46
	};

	/// <summary>
	/// Six names, all also in Group0 and Group33. Group17 begins with this exact run.
	/// </summary>
	internal static readonly List<string> Group15 = new List<string>
	{
		Name64,
		Name72,
		Name67,
		Name68,
		Name73,
		Name69
	};

	/// <summary>
	/// Name28 is in neither Group0 nor Group33; the other five names are in both.
	/// </summary>
	internal static readonly List<string> Group16 = new List<string>
	{
		Name28,
		Name70,
		Name71,
		Name66,
		Name65,
		Name74
	};

	/// <summary>
	/// Exactly Group15, then Name75, then Group16, in that order. A change to either list should be
	/// mirrored here.
	/// </summary>
	internal static readonly List<string> Group17 = new List<string>
	{
		Name64,
		Name72,
		Name67,
		Name68,
		Name73,
		Name69,
		Name75,
		Name28,
		Name70,
		Name71,
		Name66,
		Name65,
		Name74
	};

	/// <summary>
	/// Eleven names. It is the only group holding Name81, and Name3 is shared with Group0 and
	/// Group1.
	/// </summary>
	internal static readonly List<string> Group18 = new List<string>
	{
		Name38,
		Name41,
		Name39,
		Name40,
		Name37,
		Name42,
		Name33,
		Name34,
		Name35,
		Name81,
		Name3
	};

	/// <summary>
	/// Nine names: all of Group21 plus Name33, Name40 and Name35.
	/// </summary>
	internal static readonly List<string> Group19 = new List<string>
	{
		Name38,
		Name34,
		Name39,
		Name41,
		Name37,
		Name33,
		Name40,
		Name35,
		Name42
	};

	/// <summary>
	/// Begins with Group21's six names in the same order, then adds Name2, Name40, Name35 and
	/// Name1.
	/// </summary>
	internal static readonly List<string> Group20 = new List<string>
	{
		Name38,
		Name34,
		Name39,
		Name41,
		Name37,
		Name42,
		Name2,
		Name40,
		Name35,
		Name1
	};

	internal static readonly List<string> Group21 = new List<string>
	{
		Name38,
		Name34,
		Name39,
		Name41,
		Name37,
		Name42
	};

	/// <summary>
	/// Group23 without Name34. It holds all of Group24.
	/// </summary>
	internal static readonly List<string> Group22 = new List<string>
	{
		Name33,
		Name35,
		Name38,
		Name39,
		Name37
	};

	internal static readonly List<string> Group23 = new List<string>
	{
		Name33,
		Name35,
		Name34,
		Name38,
		Name39,
		Name37
	};

	/// <summary>
	/// These three names appear in every group from Group18 through Group29 except Group26.
	/// </summary>
	internal static readonly List<string> Group24 = new List<string>
	{
		Name38,
		Name39,
		Name37
	};

	/// <summary>
	/// The same five names as Group27, in a different order.
	/// </summary>
	internal static readonly List<string> Group25 = new List<string>
	{
		Name38,
		Name39,
		Name37,
		Name36,
		Name42
	};

	/// <summary>
	/// The only group from Group18 through Group29 without Name37, Name38 and Name39. It shares
	/// Name1 and Name2 with Group1 and Group20.
	/// </summary>
	internal static readonly List<string> Group26 = new List<string>
	{
		Name41,
		Name40,
		Name2,
		Name33,
		Name34,
		Name35,
		Name1
	};

	/// <summary>
	/// Group29 begins with these five names in this order.
	/// </summary>
	internal static readonly List<string> Group27 = new List<string>
	{
		Name42,
		Name36,
		Name38,
		Name39,
		Name37
	};

	/// <summary>
	/// The same set as Group21, but with Name40 in place of Name34.
	/// </summary>
	internal static readonly List<string> Group28 = new List<string>
	{
		Name38,
		Name42,
		Name37,
		Name40,
		Name39,
		Name41
	};

	/// <summary>
	/// Group27 followed by Name41, Name40 and Name33.
	/// </summary>
	internal static readonly List<string> Group29 = new List<string>
	{
		Name42,
		Name36,
		Name38,
		Name39,
		Name37,
		Name41,
		Name40,
		Name33
	};

	/// <summary>
	/// Both names are also in Group31, which adds Name42.
	/// </summary>
	internal static readonly List<string> Group30 = new List<string>
	{
		Name41,
		Name40
	};

	internal static readonly List<string> Group31 = new List<string>
	{
		Name42,
		Name41,
		Name40
	};

	/// <summary>
	/// Name7 and Name8 are also in Group4, and Name8 and Name31 in Group3.
	/// </summary>
	internal static readonly List<string> Group32 = new List<string>
	{
		Name7,
		Name8,
		Name31
	};

	/// <summary>
	/// 27 names. It holds all of Group15 and every name of Group16 except Name28. It is the only
	/// group listing Name10, Name102, Name132 to Name136 and Name138.
	/// </summary>
	internal static readonly List<string> Group33 = new List<string>
	{
		Name16,
		Name17,
		Name47,
		Name138,
		Name74,
		Name69,
		Name64,
		Name73,
		Name70,
		Name66,
		Name65,
		Name71,
		Name68,
		Name72,
		Name132,
		Name67,
		Name134,
		Name133,
		Name14,
		Name102,
		Name136,
		Name135,
		Name62,
		Name63,
		Name11,
		Name10,
		Name110
	};
}
