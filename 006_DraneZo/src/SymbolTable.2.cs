/*
 * Builds one shared name-to-code table when the type is initialised and serves lookups in both
 * directions through INameCodec. The private constructor registers each pair with AddMapping in a
 * fixed order; the names come from StringTable5 and the codes mostly rise in consecutive runs. The
 * lookup methods cast between the interface's uint codes and the base class's int indexes, then
 * delegate to GetNames, GetFirstName, GetIndexes and GetFirstIndex. The constructor is private and
 * the static field is set once, so every caller of GetInstance shares the same populated table.
 */
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq;

internal sealed class SymbolTable : NameIndexMap, INameCodec {
	/// <summary>
	/// Set once by the static constructor and never reassigned in this class.
	/// </summary>
	private static SymbolTable instance;

	/// <summary>
	/// The static constructor runs once before the type is first used, so the table is filled
	/// before GetInstance can return it.
	/// </summary>
	static SymbolTable() {
		instance = new SymbolTable();
	}

	/// <summary>
	/// Each AddMapping call pairs the string StringTable5.Lookup returns for a fixed key with a
	/// one-element code array, so each call registers exactly one code for its name.
	/// </summary>
	private SymbolTable() {
		// The same looked-up name is registered twice in a row, first with 32 and then with 160,
		// so one name carries two codes. These two are the lowest codes in the table; the next
		// lowest is 8594, further down.
		AddMapping(StringTable5.Lookup(-844727106), new int[1] { 32 });
		AddMapping(StringTable5.Lookup(-844727106), new int[1] { 160 });
		// Codes 9985 to 9988 open the first consecutive run.
		AddMapping(StringTable5.Lookup(-844866148), new int[1] { 9985 });
		AddMapping(StringTable5.Lookup(-844866141), new int[1] { 9986 });
		AddMapping(StringTable5.Lookup(-844866134), new int[1] { 9987 });
		AddMapping(StringTable5.Lookup(-844866113), new int[1] { 9988 });
		// This entry breaks the run with 9742, and the run resumes at 9990, so 9989 is never
		// registered in this table.
		AddMapping(StringTable5.Lookup(-844865978), new int[1] { 9742 });
		AddMapping(StringTable5.Lookup(-844865971), new int[1] { 9990 });
		AddMapping(StringTable5.Lookup(-844865964), new int[1] { 9991 });
		AddMapping(StringTable5.Lookup(-844865959), new int[1] { 9992 });
		AddMapping(StringTable5.Lookup(-844865938), new int[1] { 9993 });
		// Two out-of-sequence codes, 9755 and 9758, sit where 9994 and 9995 would fall, and
		// neither 9994 nor 9995 is registered.
		AddMapping(StringTable5.Lookup(-844865933), new int[1] { 9755 });
		AddMapping(StringTable5.Lookup(-844865927), new int[1] { 9758 });
		// From 9996 the codes climb by one per line up to 10023.
		AddMapping(StringTable5.Lookup(-844866033), new int[1] { 9996 });
		AddMapping(StringTable5.Lookup(-844866027), new int[1] { 9997 });
		AddMapping(StringTable5.Lookup(-844866021), new int[1] { 9998 });
		AddMapping(StringTable5.Lookup(-844866015), new int[1] { 9999 });
		AddMapping(StringTable5.Lookup(-844865993), new int[1] { 10000 });
		AddMapping(StringTable5.Lookup(-844865988), new int[1] { 10001 });
		AddMapping(StringTable5.Lookup(-844865854), new int[1] { 10002 });
		AddMapping(StringTable5.Lookup(-844865848), new int[1] { 10003 });
		AddMapping(StringTable5.Lookup(-844865826), new int[1] { 10004 });
		AddMapping(StringTable5.Lookup(-844865820), new int[1] { 10005 });
		AddMapping(StringTable5.Lookup(-844865814), new int[1] { 10006 });
		AddMapping(StringTable5.Lookup(-844865808), new int[1] { 10007 });
		AddMapping(StringTable5.Lookup(-844865914), new int[1] { 10008 });
		AddMapping(StringTable5.Lookup(-844865908), new int[1] { 10009 });
		AddMapping(StringTable5.Lookup(-844865902), new int[1] { 10010 });
		AddMapping(StringTable5.Lookup(-844865896), new int[1] { 10011 });
		AddMapping(StringTable5.Lookup(-844865874), new int[1] { 10012 });
		AddMapping(StringTable5.Lookup(-844865868), new int[1] { 10013 });
		AddMapping(StringTable5.Lookup(-844865861), new int[1] { 10014 });
		AddMapping(StringTable5.Lookup(-844865726), new int[1] { 10015 });
		AddMapping(StringTable5.Lookup(-844865719), new int[1] { 10016 });
		AddMapping(StringTable5.Lookup(-844865712), new int[1] { 10017 });
		AddMapping(StringTable5.Lookup(-844865690), new int[1] { 10018 });
		AddMapping(StringTable5.Lookup(-844865684), new int[1] { 10019 });
		AddMapping(StringTable5.Lookup(-844865678), new int[1] { 10020 });
		AddMapping(StringTable5.Lookup(-844865672), new int[1] { 10021 });
		AddMapping(StringTable5.Lookup(-844865778), new int[1] { 10022 });
		AddMapping(StringTable5.Lookup(-844865772), new int[1] { 10023 });
		// 9733 takes the place of 10024, and 10025 to 10059 then follow without a gap.
		AddMapping(StringTable5.Lookup(-844865766), new int[1] { 9733 });
		AddMapping(StringTable5.Lookup(-844865760), new int[1] { 10025 });
		AddMapping(StringTable5.Lookup(-844865738), new int[1] { 10026 });
		AddMapping(StringTable5.Lookup(-844865732), new int[1] { 10027 });
		AddMapping(StringTable5.Lookup(-844865598), new int[1] { 10028 });
		AddMapping(StringTable5.Lookup(-844865592), new int[1] { 10029 });
		AddMapping(StringTable5.Lookup(-844865570), new int[1] { 10030 });
		AddMapping(StringTable5.Lookup(-844865564), new int[1] { 10031 });
		AddMapping(StringTable5.Lookup(-844865558), new int[1] { 10032 });
		AddMapping(StringTable5.Lookup(-844865552), new int[1] { 10033 });
		AddMapping(StringTable5.Lookup(-844865658), new int[1] { 10034 });
		AddMapping(StringTable5.Lookup(-844865652), new int[1] { 10035 });
		AddMapping(StringTable5.Lookup(-844865646), new int[1] { 10036 });
		AddMapping(StringTable5.Lookup(-844865640), new int[1] { 10037 });
		AddMapping(StringTable5.Lookup(-844865618), new int[1] { 10038 });
		AddMapping(StringTable5.Lookup(-844865612), new int[1] { 10039 });
		AddMapping(StringTable5.Lookup(-844865606), new int[1] { 10040 });
		AddMapping(StringTable5.Lookup(-844867520), new int[1] { 10041 });
		AddMapping(StringTable5.Lookup(-844867498), new int[1] { 10042 });
		AddMapping(StringTable5.Lookup(-844867492), new int[1] { 10043 });
		AddMapping(StringTable5.Lookup(-844867486), new int[1] { 10044 });
		AddMapping(StringTable5.Lookup(-844867480), new int[1] { 10045 });
		AddMapping(StringTable5.Lookup(-844867458), new int[1] { 10046 });
		AddMapping(StringTable5.Lookup(-844867580), new int[1] { 10047 });
		AddMapping(StringTable5.Lookup(-844867574), new int[1] { 10048 });
		AddMapping(StringTable5.Lookup(-844867568), new int[1] { 10049 });
		AddMapping(StringTable5.Lookup(-844867546), new int[1] { 10050 });
		AddMapping(StringTable5.Lookup(-844867540), new int[1] { 10051 });
		AddMapping(StringTable5.Lookup(-844867534), new int[1] { 10052 });
		AddMapping(StringTable5.Lookup(-844867528), new int[1] { 10053 });
		AddMapping(StringTable5.Lookup(-844867378), new int[1] { 10054 });
		AddMapping(StringTable5.Lookup(-844867372), new int[1] { 10055 });
		AddMapping(StringTable5.Lookup(-844867366), new int[1] { 10056 });
		AddMapping(StringTable5.Lookup(-844867360), new int[1] { 10057 });
		AddMapping(StringTable5.Lookup(-844867338), new int[1] { 10058 });
		// 10059 ends the run that began at 10025.
		AddMapping(StringTable5.Lookup(-844867332), new int[1] { 10059 });
		// 9679 stands in the 10060 position, and 10060 itself is not registered.
		AddMapping(StringTable5.Lookup(-844867454), new int[1] { 9679 });
		AddMapping(StringTable5.Lookup(-844867448), new int[1] { 10061 });
		// 9632 stands in the 10062 position, with 10061 and 10063 on either side of it.
		AddMapping(StringTable5.Lookup(-844867426), new int[1] { 9632 });
		AddMapping(StringTable5.Lookup(-844867420), new int[1] { 10063 });
		AddMapping(StringTable5.Lookup(-844867414), new int[1] { 10064 });
		AddMapping(StringTable5.Lookup(-844867393), new int[1] { 10065 });
		AddMapping(StringTable5.Lookup(-844867259), new int[1] { 10066 });
		// 9650, 9660 and 9670 fill the three positions after 10066, so 10067 to 10069 are not
		// registered.
		AddMapping(StringTable5.Lookup(-844867254), new int[1] { 9650 });
		AddMapping(StringTable5.Lookup(-844867248), new int[1] { 9660 });
		AddMapping(StringTable5.Lookup(-844867226), new int[1] { 9670 });
		AddMapping(StringTable5.Lookup(-844867220), new int[1] { 10070 });
		// 9687 takes the place of 10071, which appears nowhere in the table.
		AddMapping(StringTable5.Lookup(-844867214), new int[1] { 9687 });
		AddMapping(StringTable5.Lookup(-844867208), new int[1] { 10072 });
		AddMapping(StringTable5.Lookup(-844867314), new int[1] { 10073 });
		AddMapping(StringTable5.Lookup(-844867308), new int[1] { 10074 });
		AddMapping(StringTable5.Lookup(-844867302), new int[1] { 10075 });
		AddMapping(StringTable5.Lookup(-844867296), new int[1] { 10076 });
		AddMapping(StringTable5.Lookup(-844867274), new int[1] { 10077 });
		// The run stops at 10078, and 10079 and 10080 are absent from the table.
		AddMapping(StringTable5.Lookup(-844867268), new int[1] { 10078 });
		// Call order differs from numeric order here: 10088 to 10101 are added before 10081 to
		// 10087.
		AddMapping(StringTable5.Lookup(-844773566), new int[1] { 10088 });
		AddMapping(StringTable5.Lookup(-844773560), new int[1] { 10089 });
		AddMapping(StringTable5.Lookup(-844773538), new int[1] { 10090 });
		AddMapping(StringTable5.Lookup(-844773532), new int[1] { 10091 });
		AddMapping(StringTable5.Lookup(-844773526), new int[1] { 10092 });
		AddMapping(StringTable5.Lookup(-844773520), new int[1] { 10093 });
		AddMapping(StringTable5.Lookup(-844773626), new int[1] { 10094 });
		AddMapping(StringTable5.Lookup(-844773621), new int[1] { 10095 });
		AddMapping(StringTable5.Lookup(-844773615), new int[1] { 10096 });
		AddMapping(StringTable5.Lookup(-844773594), new int[1] { 10097 });
		AddMapping(StringTable5.Lookup(-844773588), new int[1] { 10098 });
		AddMapping(StringTable5.Lookup(-844773582), new int[1] { 10099 });
		AddMapping(StringTable5.Lookup(-844773576), new int[1] { 10100 });
		// 10101 tops this run, and registration then picks up lower, at 10081.
		AddMapping(StringTable5.Lookup(-844773426), new int[1] { 10101 });
		AddMapping(StringTable5.Lookup(-844867135), new int[1] { 10081 });
		AddMapping(StringTable5.Lookup(-844867114), new int[1] { 10082 });
		AddMapping(StringTable5.Lookup(-844867109), new int[1] { 10083 });
		AddMapping(StringTable5.Lookup(-844867104), new int[1] { 10084 });
		AddMapping(StringTable5.Lookup(-844867083), new int[1] { 10085 });
		AddMapping(StringTable5.Lookup(-844867078), new int[1] { 10086 });
		// With 10087 the gap after 10078 is partly closed; 10079 and 10080 stay absent.
		AddMapping(StringTable5.Lookup(-844867185), new int[1] { 10087 });
		// Four lower codes follow in the order 9827, 9830, 9829, 9824, which is not ascending.
		AddMapping(StringTable5.Lookup(-844867180), new int[1] { 9827 });
		AddMapping(StringTable5.Lookup(-844867175), new int[1] { 9830 });
		AddMapping(StringTable5.Lookup(-844867154), new int[1] { 9829 });
		AddMapping(StringTable5.Lookup(-844867149), new int[1] { 9824 });
		// Ten consecutive codes follow, 9312 through 9321.
		AddMapping(StringTable5.Lookup(-844867144), new int[1] { 9312 });
		AddMapping(StringTable5.Lookup(-844866995), new int[1] { 9313 });
		AddMapping(StringTable5.Lookup(-844866990), new int[1] { 9314 });
		AddMapping(StringTable5.Lookup(-844866969), new int[1] { 9315 });
		AddMapping(StringTable5.Lookup(-844866964), new int[1] { 9316 });
		AddMapping(StringTable5.Lookup(-844866959), new int[1] { 9317 });
		AddMapping(StringTable5.Lookup(-844867066), new int[1] { 9318 });
		AddMapping(StringTable5.Lookup(-844867061), new int[1] { 9319 });
		AddMapping(StringTable5.Lookup(-844867056), new int[1] { 9320 });
		// 9321 ends the ten-code run, and the sequence returns to the high range at 10102.
		AddMapping(StringTable5.Lookup(-844867035), new int[1] { 9321 });
		// The main sequence resumes at 10102 and rises by one per line to 10132.
		AddMapping(StringTable5.Lookup(-844867030), new int[1] { 10102 });
		AddMapping(StringTable5.Lookup(-844867009), new int[1] { 10103 });
		AddMapping(StringTable5.Lookup(-844866876), new int[1] { 10104 });
		AddMapping(StringTable5.Lookup(-844866871), new int[1] { 10105 });
		AddMapping(StringTable5.Lookup(-844866850), new int[1] { 10106 });
		AddMapping(StringTable5.Lookup(-844866845), new int[1] { 10107 });
		AddMapping(StringTable5.Lookup(-844866840), new int[1] { 10108 });
		AddMapping(StringTable5.Lookup(-844866819), new int[1] { 10109 });
		AddMapping(StringTable5.Lookup(-844866942), new int[1] { 10110 });
		AddMapping(StringTable5.Lookup(-844866921), new int[1] { 10111 });
		AddMapping(StringTable5.Lookup(-844866916), new int[1] { 10112 });
		AddMapping(StringTable5.Lookup(-844866911), new int[1] { 10113 });
		AddMapping(StringTable5.Lookup(-844866890), new int[1] { 10114 });
		AddMapping(StringTable5.Lookup(-844866885), new int[1] { 10115 });
		AddMapping(StringTable5.Lookup(-844866752), new int[1] { 10116 });
		AddMapping(StringTable5.Lookup(-844866731), new int[1] { 10117 });
		AddMapping(StringTable5.Lookup(-844866726), new int[1] { 10118 });
		AddMapping(StringTable5.Lookup(-844866705), new int[1] { 10119 });
		AddMapping(StringTable5.Lookup(-844866700), new int[1] { 10120 });
		AddMapping(StringTable5.Lookup(-844866695), new int[1] { 10121 });
		AddMapping(StringTable5.Lookup(-844866802), new int[1] { 10122 });
		AddMapping(StringTable5.Lookup(-844866797), new int[1] { 10123 });
		AddMapping(StringTable5.Lookup(-844866792), new int[1] { 10124 });
		AddMapping(StringTable5.Lookup(-844866771), new int[1] { 10125 });
		AddMapping(StringTable5.Lookup(-844866766), new int[1] { 10126 });
		AddMapping(StringTable5.Lookup(-844866617), new int[1] { 10127 });
		AddMapping(StringTable5.Lookup(-844866612), new int[1] { 10128 });
		AddMapping(StringTable5.Lookup(-844866607), new int[1] { 10129 });
		AddMapping(StringTable5.Lookup(-844866586), new int[1] { 10130 });
		AddMapping(StringTable5.Lookup(-844866581), new int[1] { 10131 });
		AddMapping(StringTable5.Lookup(-844866576), new int[1] { 10132 });
		// 8594, 8596 and 8597 fill the positions of 10133 to 10135, none of which is registered.
		AddMapping(StringTable5.Lookup(-844866683), new int[1] { 8594 });
		AddMapping(StringTable5.Lookup(-844866678), new int[1] { 8596 });
		AddMapping(StringTable5.Lookup(-844866657), new int[1] { 8597 });
		// 10136 to 10159 follow consecutively.
		AddMapping(StringTable5.Lookup(-844866652), new int[1] { 10136 });
		AddMapping(StringTable5.Lookup(-844866647), new int[1] { 10137 });
		AddMapping(StringTable5.Lookup(-844866626), new int[1] { 10138 });
		AddMapping(StringTable5.Lookup(-844864445), new int[1] { 10139 });
		AddMapping(StringTable5.Lookup(-844864440), new int[1] { 10140 });
		AddMapping(StringTable5.Lookup(-844864419), new int[1] { 10141 });
		AddMapping(StringTable5.Lookup(-844864414), new int[1] { 10142 });
		AddMapping(StringTable5.Lookup(-844864393), new int[1] { 10143 });
		AddMapping(StringTable5.Lookup(-844864388), new int[1] { 10144 });
		AddMapping(StringTable5.Lookup(-844864511), new int[1] { 10145 });
		AddMapping(StringTable5.Lookup(-844864490), new int[1] { 10146 });
		AddMapping(StringTable5.Lookup(-844864485), new int[1] { 10147 });
		AddMapping(StringTable5.Lookup(-844864480), new int[1] { 10148 });
		AddMapping(StringTable5.Lookup(-844864459), new int[1] { 10149 });
		AddMapping(StringTable5.Lookup(-844864454), new int[1] { 10150 });
		AddMapping(StringTable5.Lookup(-844864305), new int[1] { 10151 });
		AddMapping(StringTable5.Lookup(-844864300), new int[1] { 10152 });
		AddMapping(StringTable5.Lookup(-844864295), new int[1] { 10153 });
		AddMapping(StringTable5.Lookup(-844864274), new int[1] { 10154 });
		AddMapping(StringTable5.Lookup(-844864269), new int[1] { 10155 });
		AddMapping(StringTable5.Lookup(-844864264), new int[1] { 10156 });
		AddMapping(StringTable5.Lookup(-844864371), new int[1] { 10157 });
		AddMapping(StringTable5.Lookup(-844864366), new int[1] { 10158 });
		AddMapping(StringTable5.Lookup(-844864345), new int[1] { 10159 });
		// 10160 is skipped, and the codes jump from 10159 to 10161.
		AddMapping(StringTable5.Lookup(-844864340), new int[1] { 10161 });
		AddMapping(StringTable5.Lookup(-844864335), new int[1] { 10162 });
		AddMapping(StringTable5.Lookup(-844864186), new int[1] { 10163 });
		AddMapping(StringTable5.Lookup(-844864181), new int[1] { 10164 });
		AddMapping(StringTable5.Lookup(-844864176), new int[1] { 10165 });
		AddMapping(StringTable5.Lookup(-844864155), new int[1] { 10166 });
		AddMapping(StringTable5.Lookup(-844864150), new int[1] { 10167 });
		AddMapping(StringTable5.Lookup(-844864129), new int[1] { 10168 });
		AddMapping(StringTable5.Lookup(-844864252), new int[1] { 10169 });
		AddMapping(StringTable5.Lookup(-844864247), new int[1] { 10170 });
		AddMapping(StringTable5.Lookup(-844864226), new int[1] { 10171 });
		AddMapping(StringTable5.Lookup(-844864221), new int[1] { 10172 });
		AddMapping(StringTable5.Lookup(-844864216), new int[1] { 10173 });
		// The last run ends here at 10174, the highest code registered.
		AddMapping(StringTable5.Lookup(-844864195), new int[1] { 10174 });
	}

	/// <summary>
	/// Returns the instance the static constructor created; nothing else constructs another one.
	/// </summary>
	public static SymbolTable GetInstance() {
		return instance;
	}

	/// <summary>
	/// Casts the code to int before asking the base for its names, so in the default unchecked
	/// context codes above int.MaxValue become negative.
	/// </summary>
	public int CountEntries(uint a) {
		return GetNames((int)a).Length;
	}

	/// <summary>
	/// Indexes the GetNames array directly, so a b outside 0 to CountEntries minus 1 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public string GetEntry(uint a, int b) {
		return GetNames((int)a)[b];
	}

	/// <summary>
	/// Delegates to GetFirstName rather than indexing GetNames, so no position is needed.
	/// </summary>
	public string GetEntry(uint a) {
		return GetFirstName((int)a);
	}

	/// <summary>
	/// Picks code number b from GetIndexes and casts it to uint; an index outside 0 to CountCodes
	/// minus 1 throws IndexOutOfRangeException.
	/// </summary>
	public uint GetCode(string a, int b) {
		return (uint)GetIndexes(a)[b];
	}

	/// <summary>
	/// Gives the number of codes for a name, which bounds the b argument of GetCode.
	/// </summary>
	public int CountCodes(string a) {
		return GetIndexes(a).Length;
	}

	/// <summary>
	/// Casts the base's int result to uint, so a negative result would turn into a large code.
	/// </summary>
	public uint GetCode(string a) {
		return (uint)GetFirstIndex(a);
	}
}
