/// <summary>
/// Builds two name-to-number tables once, in the constructor, and answers lookups against them. The
/// constructor first fills localeIds with 201 names from StringTable2.fmp, each mapped to a
/// positive integer id. It then fills nameIndexes with 135 more names, each mapped to a value from
/// 1 to 136. FindLocaleId turns a name into its id through localeIds and returns -1 when the name
/// is not found. GetLanguageCode turns four of those ids into three codes and returns -1 for any
/// other id. CultureName and the two ModelInfo slots are per-instance state kept next to the
/// tables.
/// </summary>
internal sealed class CultureLookup
{
	/// <summary>
	/// Has no initializer, so it is null until a caller assigns it. Nothing in this class reads or
	/// writes it.
	/// </summary>
	internal string CultureName;

	/// <summary>
	/// Created along with each CultureLookup, so every instance owns its own ModelInfo here.
	/// Because the field is internal and mutable, callers in the assembly may replace it at any
	/// time.
	/// </summary>
	internal ModelInfo FirstSlot = new ModelInfo();

	/// <summary>
	/// Created alongside FirstSlot in the same way. It is a separate object, so a change to one
	/// slot never shows through the other.
	/// </summary>
	internal ModelInfo SecondSlot = new ModelInfo();

	/// <summary>
	/// Filled only by FillLocaleIds and read by FindLocaleId. Keys use Hashtable's default
	/// equality, which compares strings ordinally and with case. All values are boxed positive
	/// ints.
	/// </summary>
	private System.Collections.Hashtable localeIds = new System.Collections.Hashtable();

	/// <summary>
	/// Filled only by FillNameIndexes. Its values count up from 1 in insertion order, with the
	/// single gap noted in that method.
	/// </summary>
	private System.Collections.Hashtable nameIndexes = new System.Collections.Hashtable();

	/// <summary>
	/// Hashtable.Add throws ArgumentException on a repeated key and ArgumentNullException on a null
	/// key. If StringTable2.fmp returns the same string twice within one table, or returns null,
	/// construction fails and no instance is produced. The two fill steps write to separate tables,
	/// so their order does not change the result.
	/// </summary>
	internal CultureLookup()
	{
		FillLocaleIds();
		FillNameIndexes();
	}

	/// <summary>
	/// Returns the id stored under the lowered name, or -1 on a miss. For example, if fmp produced
	/// a lowercase key k that was added with 1033, then passing k, or k in capitals, returns 1033.
	/// </summary>
	private int FindLocaleId(string name)
	{
		// The key is lowered with the invariant culture before lookup, so any name stored in
		// localeIds with uppercase letters can never be found. A null name throws here rather than
		// returning -1.
		object value = localeIds[name.ToLowerInvariant()];
		// The Hashtable indexer returns null for an absent key instead of throwing. No stored
		// value is null, so null here can only mean the key is absent.
		if (value == null)
		{
			return -1;
		}
		// Every value was added as a boxed int, so this unboxing cast succeeds. The -1 sentinel
		// cannot be confused with a real entry, because every stored value is positive.
		return (int)value;
	}

	/// <summary>
	/// Maps ids to codes: 2052 gives 41, 1028 gives 42, and both 17 and 1041 give 51. Every other
	/// input gives -1, including the -1 that FindLocaleId returns on a miss, so chaining the two
	/// methods carries a miss through as -1. All four matched ids are also values in localeIds, so
	/// a successful FindLocaleId result can reach each of these cases.
	/// </summary>
	private int GetLanguageCode(int localeId)
	{
		int code = localeId;
		// The copy into code leaves localeId unchanged. Only exact equality selects a case; ids
		// close to a listed one, such as 2051 or 2053, fall to the default.
		switch (code)
		{
		case 2052:
			return 41;
		case 1028:
			return 42;
		// Two ids share one result because their case labels fall through to the same return.
		// Adding another id to this group needs only another label here.
		case 17:
		case 1041:
			return 51;
		// Covers zero, negative and every unlisted id. Callers must treat -1 as "no code", because
		// no listed case returns it.
		default:
			return -1;
		}
	}

	/// <summary>
	/// Adds 201 entries in a fixed sequence. Each key comes from StringTable2.fmp called with a
	/// numeric handle, and each value is a positive integer literal.
	/// </summary>
	private void FillLocaleIds()
	{
		// Keys must all differ, since Add rejects a repeated key. Values may repeat, because Add
		// checks only keys.
		localeIds.Add(StringTable2.fmp(1901558163), 54);
		localeIds.Add(StringTable2.fmp(1901558170), 1078);
		localeIds.Add(StringTable2.fmp(1901558150), 28);
		localeIds.Add(StringTable2.fmp(1901558193), 1052);
		localeIds.Add(StringTable2.fmp(1901558205), 1);
		localeIds.Add(StringTable2.fmp(1901558180), 5121);
		localeIds.Add(StringTable2.fmp(1901558096), 15361);
		localeIds.Add(StringTable2.fmp(1901558108), 3073);
		localeIds.Add(StringTable2.fmp(1901558088), 2049);
		localeIds.Add(StringTable2.fmp(1901558132), 11265);
		localeIds.Add(StringTable2.fmp(1901558112), 13313);
		localeIds.Add(StringTable2.fmp(1901558124), 12289);
		localeIds.Add(StringTable2.fmp(1901558040), 4097);
		localeIds.Add(StringTable2.fmp(1901558020), 6145);
		localeIds.Add(StringTable2.fmp(1901558064), 8193);
		localeIds.Add(StringTable2.fmp(1901558076), 16385);
		localeIds.Add(StringTable2.fmp(1901558056), 1025);
		localeIds.Add(StringTable2.fmp(1901557972), 10241);
		localeIds.Add(StringTable2.fmp(1901557952), 7169);
		localeIds.Add(StringTable2.fmp(1901557964), 14337);
		localeIds.Add(StringTable2.fmp(1901558008), 9217);
		localeIds.Add(StringTable2.fmp(1901557988), 43);
		localeIds.Add(StringTable2.fmp(1901557999), 1067);
		localeIds.Add(StringTable2.fmp(1901557915), 44);
		localeIds.Add(StringTable2.fmp(1901557890), 2092);
		localeIds.Add(StringTable2.fmp(1901557941), 1068);
		localeIds.Add(StringTable2.fmp(1901557924), 45);
		localeIds.Add(StringTable2.fmp(1901557935), 1069);
		localeIds.Add(StringTable2.fmp(1901557851), 35);
		localeIds.Add(StringTable2.fmp(1901557826), 1059);
		localeIds.Add(StringTable2.fmp(1901557838), 2);
		localeIds.Add(StringTable2.fmp(1901557881), 1026);
		localeIds.Add(StringTable2.fmp(1901557861), 3);
		localeIds.Add(StringTable2.fmp(1901557868), 1027);
		localeIds.Add(StringTable2.fmp(1901557784), 3076);
		localeIds.Add(StringTable2.fmp(1901557764), 5124);
		// 2052 here, and 1028 a few entries later, are two of the four ids that GetLanguageCode
		// turns into a code other than -1.
		localeIds.Add(StringTable2.fmp(1901557808), 2052);
		localeIds.Add(StringTable2.fmp(1901557820), 4);
		localeIds.Add(StringTable2.fmp(1901557803), 4100);
		localeIds.Add(StringTable2.fmp(1901553623), 1028);
		localeIds.Add(StringTable2.fmp(1901553603), 31748);
		localeIds.Add(StringTable2.fmp(1901553614), 26);
		localeIds.Add(StringTable2.fmp(1901553657), 1050);
		localeIds.Add(StringTable2.fmp(1901553637), 5);
		localeIds.Add(StringTable2.fmp(1901553644), 1029);
		localeIds.Add(StringTable2.fmp(1901553560), 6);
		localeIds.Add(StringTable2.fmp(1901553539), 1030);
		localeIds.Add(StringTable2.fmp(1901553551), 101);
		localeIds.Add(StringTable2.fmp(1901553593), 1125);
		localeIds.Add(StringTable2.fmp(1901553572), 19);
		localeIds.Add(StringTable2.fmp(1901553583), 2067);
		localeIds.Add(StringTable2.fmp(1901553499), 1043);
		localeIds.Add(StringTable2.fmp(1901553479), 9);
		localeIds.Add(StringTable2.fmp(1901553486), 3081);
		localeIds.Add(StringTable2.fmp(1901553530), 10249);
		localeIds.Add(StringTable2.fmp(1901553510), 4105);
		localeIds.Add(StringTable2.fmp(1901553426), 9225);
		localeIds.Add(StringTable2.fmp(1901553438), 6153);
		localeIds.Add(StringTable2.fmp(1901553418), 8201);
		localeIds.Add(StringTable2.fmp(1901553462), 5129);
		localeIds.Add(StringTable2.fmp(1901553442), 13321);
		localeIds.Add(StringTable2.fmp(1901553454), 7177);
		localeIds.Add(StringTable2.fmp(1901553370), 11273);
		localeIds.Add(StringTable2.fmp(1901553350), 2057);
		localeIds.Add(StringTable2.fmp(1901553394), 1033);
		localeIds.Add(StringTable2.fmp(1901553406), 12297);
		localeIds.Add(StringTable2.fmp(1901553386), 37);
		localeIds.Add(StringTable2.fmp(1901553301), 1061);
		localeIds.Add(StringTable2.fmp(1901553281), 56);
		localeIds.Add(StringTable2.fmp(1901553288), 1080);
		localeIds.Add(StringTable2.fmp(1901553332), 41);
		localeIds.Add(StringTable2.fmp(1901553343), 1065);
		localeIds.Add(StringTable2.fmp(1901553323), 11);
		localeIds.Add(StringTable2.fmp(1901553234), 1035);
		localeIds.Add(StringTable2.fmp(1901553246), 12);
		localeIds.Add(StringTable2.fmp(1901553225), 2060);
		localeIds.Add(StringTable2.fmp(1901553269), 3084);
		localeIds.Add(StringTable2.fmp(1901553249), 1036);
		localeIds.Add(StringTable2.fmp(1901553261), 5132);
		localeIds.Add(StringTable2.fmp(1901553177), 6156);
		localeIds.Add(StringTable2.fmp(1901553157), 4108);
		localeIds.Add(StringTable2.fmp(1901553201), 86);
		localeIds.Add(StringTable2.fmp(1901553208), 1110);
		localeIds.Add(StringTable2.fmp(1901553188), 55);
		localeIds.Add(StringTable2.fmp(1901553199), 1079);
		localeIds.Add(StringTable2.fmp(1901553115), 7);
		localeIds.Add(StringTable2.fmp(1901553090), 3079);
		localeIds.Add(StringTable2.fmp(1901553102), 1031);
		localeIds.Add(StringTable2.fmp(1901553146), 5127);
		localeIds.Add(StringTable2.fmp(1901553126), 4103);
		localeIds.Add(StringTable2.fmp(1901553042), 2055);
		localeIds.Add(StringTable2.fmp(1901553054), 8);
		localeIds.Add(StringTable2.fmp(1901553033), 1032);
		localeIds.Add(StringTable2.fmp(1901553077), 71);
		localeIds.Add(StringTable2.fmp(1901553084), 1095);
		localeIds.Add(StringTable2.fmp(1901553064), 13);
		localeIds.Add(StringTable2.fmp(1901552979), 1037);
		localeIds.Add(StringTable2.fmp(1901552991), 57);
		localeIds.Add(StringTable2.fmp(1901552966), 1081);
		localeIds.Add(StringTable2.fmp(1901553010), 14);
		localeIds.Add(StringTable2.fmp(1901553021), 1038);
		localeIds.Add(StringTable2.fmp(1901553001), 15);
		localeIds.Add(StringTable2.fmp(1901552912), 1039);
		localeIds.Add(StringTable2.fmp(1901571084), 33);
		localeIds.Add(StringTable2.fmp(1901552924), 1057);
		localeIds.Add(StringTable2.fmp(1901552904), 16);
		localeIds.Add(StringTable2.fmp(1901552947), 1040);
		localeIds.Add(StringTable2.fmp(1901552959), 2064);
		// 17 here and 1041 in the next entry are the pair that GetLanguageCode maps to the same
		// code, 51.
		localeIds.Add(StringTable2.fmp(1901552939), 17);
		localeIds.Add(StringTable2.fmp(1901552850), 1041);
		localeIds.Add(StringTable2.fmp(1901552862), 75);
		localeIds.Add(StringTable2.fmp(1901552841), 1099);
		localeIds.Add(StringTable2.fmp(1901552885), 63);
		localeIds.Add(StringTable2.fmp(1901552892), 1087);
		localeIds.Add(StringTable2.fmp(1901552872), 87);
		localeIds.Add(StringTable2.fmp(1901552786), 1111);
		localeIds.Add(StringTable2.fmp(1901552769), 18);
		localeIds.Add(StringTable2.fmp(1901552776), 1042);
		localeIds.Add(StringTable2.fmp(1901552820), 64);
		localeIds.Add(StringTable2.fmp(1901552831), 1088);
		localeIds.Add(StringTable2.fmp(1901552811), 38);
		localeIds.Add(StringTable2.fmp(1901552722), 1062);
		localeIds.Add(StringTable2.fmp(1901552734), 39);
		localeIds.Add(StringTable2.fmp(1901552713), 1063);
		localeIds.Add(StringTable2.fmp(1901552757), 47);
		localeIds.Add(StringTable2.fmp(1901552764), 1071);
		localeIds.Add(StringTable2.fmp(1901552744), 62);
		localeIds.Add(StringTable2.fmp(1901552659), 2110);
		localeIds.Add(StringTable2.fmp(1901552671), 1086);
		localeIds.Add(StringTable2.fmp(1901552651), 78);
		localeIds.Add(StringTable2.fmp(1901552690), 1102);
		localeIds.Add(StringTable2.fmp(1901552702), 80);
		localeIds.Add(StringTable2.fmp(1901552681), 1104);
		localeIds.Add(StringTable2.fmp(1901552597), 20);
		localeIds.Add(StringTable2.fmp(1901552604), 1044);
		localeIds.Add(StringTable2.fmp(1901552584), 2068);
		localeIds.Add(StringTable2.fmp(1901552628), 21);
		localeIds.Add(StringTable2.fmp(1901552639), 1045);
		localeIds.Add(StringTable2.fmp(1901552619), 22);
		localeIds.Add(StringTable2.fmp(1901552530), 1046);
		localeIds.Add(StringTable2.fmp(1901552542), 2070);
		localeIds.Add(StringTable2.fmp(1901552522), 70);
		localeIds.Add(StringTable2.fmp(1901552565), 1094);
		localeIds.Add(StringTable2.fmp(1901552545), 24);
		localeIds.Add(StringTable2.fmp(1901552552), 1048);
		localeIds.Add(StringTable2.fmp(1901552468), 25);
		localeIds.Add(StringTable2.fmp(1901552479), 1049);
		localeIds.Add(StringTable2.fmp(1901552459), 79);
		localeIds.Add(StringTable2.fmp(1901552498), 1103);
		localeIds.Add(StringTable2.fmp(1901552510), 3098);
		localeIds.Add(StringTable2.fmp(1901552401), 2074);
		localeIds.Add(StringTable2.fmp(1901552384), 27);
		localeIds.Add(StringTable2.fmp(1901552395), 1051);
		localeIds.Add(StringTable2.fmp(1901552439), 36);
		localeIds.Add(StringTable2.fmp(1901552446), 1060);
		localeIds.Add(StringTable2.fmp(1901552426), 10);
		localeIds.Add(StringTable2.fmp(1901552341), 11274);
		localeIds.Add(StringTable2.fmp(1901552321), 16394);
		localeIds.Add(StringTable2.fmp(1901552333), 13322);
		localeIds.Add(StringTable2.fmp(1901552377), 9226);
		localeIds.Add(StringTable2.fmp(1901552357), 5130);
		localeIds.Add(StringTable2.fmp(1901552273), 7178);
		localeIds.Add(StringTable2.fmp(1901552285), 12298);
		localeIds.Add(StringTable2.fmp(1901552265), 17418);
		localeIds.Add(StringTable2.fmp(1901552309), 4106);
		localeIds.Add(StringTable2.fmp(1901552289), 18442);
		localeIds.Add(StringTable2.fmp(1901552301), 2058);
		localeIds.Add(StringTable2.fmp(1901552217), 19466);
		localeIds.Add(StringTable2.fmp(1901552197), 6154);
		localeIds.Add(StringTable2.fmp(1901552241), 15370);
		localeIds.Add(StringTable2.fmp(1901552253), 10250);
		localeIds.Add(StringTable2.fmp(1901552233), 20490);
		localeIds.Add(StringTable2.fmp(1901552149), 3082);
		localeIds.Add(StringTable2.fmp(1901552129), 14346);
		localeIds.Add(StringTable2.fmp(1901552141), 8202);
		localeIds.Add(StringTable2.fmp(1901552185), 65);
		localeIds.Add(StringTable2.fmp(1901552160), 1089);
		localeIds.Add(StringTable2.fmp(1901552172), 29);
		localeIds.Add(StringTable2.fmp(1901552087), 2077);
		localeIds.Add(StringTable2.fmp(1901552067), 1053);
		localeIds.Add(StringTable2.fmp(1901552079), 90);
		localeIds.Add(StringTable2.fmp(1901552121), 1114);
		localeIds.Add(StringTable2.fmp(1901552100), 73);
		localeIds.Add(StringTable2.fmp(1901552111), 1097);
		localeIds.Add(StringTable2.fmp(1901583391), 68);
		localeIds.Add(StringTable2.fmp(1901552027), 1092);
		localeIds.Add(StringTable2.fmp(1901552007), 74);
		localeIds.Add(StringTable2.fmp(1901552014), 1098);
		localeIds.Add(StringTable2.fmp(1901552058), 30);
		localeIds.Add(StringTable2.fmp(1901552037), 1054);
		localeIds.Add(StringTable2.fmp(1901551953), 31);
		localeIds.Add(StringTable2.fmp(1901551960), 1055);
		localeIds.Add(StringTable2.fmp(1901551940), 34);
		localeIds.Add(StringTable2.fmp(1901551951), 1058);
		localeIds.Add(StringTable2.fmp(1901551995), 32);
		localeIds.Add(StringTable2.fmp(1901551970), 1056);
		localeIds.Add(StringTable2.fmp(1901551982), 67);
		localeIds.Add(StringTable2.fmp(1901551897), 2115);
		localeIds.Add(StringTable2.fmp(1901551880), 1091);
		localeIds.Add(StringTable2.fmp(1901551931), 42);
		// This is the last entry, so the table now holds 201 keys. Any entry added later needs a
		// key distinct from all of these, or the constructor throws.
		localeIds.Add(StringTable2.fmp(1901551906), 1066);
	}

	/// <summary>
	/// Adds 135 entries. Each key comes from StringTable2.fmp, and values rise by one with each
	/// Add, so a value tracks its key's position in this list, except for the gap noted below.
	/// </summary>
	private void FillNameIndexes()
	{
		// Add throws if fmp returns a key already in this table. The constructor would then fail
		// after localeIds was already fully built.
		nameIndexes.Add(StringTable2.fmp(1901551918), 1);
		nameIndexes.Add(StringTable2.fmp(1901551835), 2);
		nameIndexes.Add(StringTable2.fmp(1901551812), 3);
		nameIndexes.Add(StringTable2.fmp(1901551857), 4);
		nameIndexes.Add(StringTable2.fmp(1901551866), 5);
		nameIndexes.Add(StringTable2.fmp(1901551847), 6);
		nameIndexes.Add(StringTable2.fmp(1901551760), 7);
		nameIndexes.Add(StringTable2.fmp(1901551773), 8);
		nameIndexes.Add(StringTable2.fmp(1901551750), 9);
		nameIndexes.Add(StringTable2.fmp(1901551795), 10);
		nameIndexes.Add(StringTable2.fmp(1901551804), 11);
		nameIndexes.Add(StringTable2.fmp(1901551785), 12);
		nameIndexes.Add(StringTable2.fmp(1901551698), 13);
		nameIndexes.Add(StringTable2.fmp(1901551711), 14);
		nameIndexes.Add(StringTable2.fmp(1901551688), 15);
		nameIndexes.Add(StringTable2.fmp(1901551733), 16);
		nameIndexes.Add(StringTable2.fmp(1901551742), 17);
		nameIndexes.Add(StringTable2.fmp(1901551723), 18);
		nameIndexes.Add(StringTable2.fmp(1901551636), 19);
		nameIndexes.Add(StringTable2.fmp(1901551617), 20);
		nameIndexes.Add(StringTable2.fmp(1901551626), 21);
		nameIndexes.Add(StringTable2.fmp(1901551671), 22);
		nameIndexes.Add(StringTable2.fmp(1901551648), 23);
		nameIndexes.Add(StringTable2.fmp(1901551661), 24);
		nameIndexes.Add(StringTable2.fmp(1901555670), 25);
		nameIndexes.Add(StringTable2.fmp(1901555651), 26);
		nameIndexes.Add(StringTable2.fmp(1901555660), 27);
		nameIndexes.Add(StringTable2.fmp(1901555705), 28);
		nameIndexes.Add(StringTable2.fmp(1901555682), 29);
		nameIndexes.Add(StringTable2.fmp(1901555695), 30);
		nameIndexes.Add(StringTable2.fmp(1901555608), 31);
		nameIndexes.Add(StringTable2.fmp(1901555589), 32);
		nameIndexes.Add(StringTable2.fmp(1901555598), 33);
		nameIndexes.Add(StringTable2.fmp(1901555643), 34);
		nameIndexes.Add(StringTable2.fmp(1901555620), 35);
		nameIndexes.Add(StringTable2.fmp(1901555537), 36);
		nameIndexes.Add(StringTable2.fmp(1901555546), 37);
		nameIndexes.Add(StringTable2.fmp(1901555527), 38);
		nameIndexes.Add(StringTable2.fmp(1901555568), 39);
		nameIndexes.Add(StringTable2.fmp(1901555581), 40);
		nameIndexes.Add(StringTable2.fmp(1901555558), 41);
		nameIndexes.Add(StringTable2.fmp(1901555475), 42);
		nameIndexes.Add(StringTable2.fmp(1901555484), 43);
		nameIndexes.Add(StringTable2.fmp(1901555465), 44);
		nameIndexes.Add(StringTable2.fmp(1901555506), 45);
		nameIndexes.Add(StringTable2.fmp(1901555519), 46);
		nameIndexes.Add(StringTable2.fmp(1901555496), 47);
		nameIndexes.Add(StringTable2.fmp(1901555413), 48);
		nameIndexes.Add(StringTable2.fmp(1901555422), 49);
		nameIndexes.Add(StringTable2.fmp(1901555403), 50);
		nameIndexes.Add(StringTable2.fmp(1901555444), 51);
		nameIndexes.Add(StringTable2.fmp(1901555425), 52);
		nameIndexes.Add(StringTable2.fmp(1901555434), 53);
		nameIndexes.Add(StringTable2.fmp(1901555351), 54);
		nameIndexes.Add(StringTable2.fmp(1901555328), 55);
		nameIndexes.Add(StringTable2.fmp(1901555341), 56);
		nameIndexes.Add(StringTable2.fmp(1901555382), 57);
		nameIndexes.Add(StringTable2.fmp(1901555363), 58);
		nameIndexes.Add(StringTable2.fmp(1901555372), 59);
		nameIndexes.Add(StringTable2.fmp(1901555289), 60);
		nameIndexes.Add(StringTable2.fmp(1901555266), 61);
		nameIndexes.Add(StringTable2.fmp(1901555279), 62);
		nameIndexes.Add(StringTable2.fmp(1901555320), 63);
		nameIndexes.Add(StringTable2.fmp(1901555301), 64);
		nameIndexes.Add(StringTable2.fmp(1901555310), 65);
		nameIndexes.Add(StringTable2.fmp(1901555227), 66);
		nameIndexes.Add(StringTable2.fmp(1901555204), 67);
		nameIndexes.Add(StringTable2.fmp(1901555249), 68);
		nameIndexes.Add(StringTable2.fmp(1901555258), 69);
		nameIndexes.Add(StringTable2.fmp(1901555239), 70);
		nameIndexes.Add(StringTable2.fmp(1901555152), 71);
		nameIndexes.Add(StringTable2.fmp(1901555165), 72);
		nameIndexes.Add(StringTable2.fmp(1901555142), 73);
		nameIndexes.Add(StringTable2.fmp(1901555187), 74);
		nameIndexes.Add(StringTable2.fmp(1901555196), 75);
		nameIndexes.Add(StringTable2.fmp(1901555177), 76);
		nameIndexes.Add(StringTable2.fmp(1901555090), 77);
		nameIndexes.Add(StringTable2.fmp(1901555103), 78);
		nameIndexes.Add(StringTable2.fmp(1901555080), 79);
		nameIndexes.Add(StringTable2.fmp(1901555125), 80);
		nameIndexes.Add(StringTable2.fmp(1901555134), 81);
		nameIndexes.Add(StringTable2.fmp(1901555115), 82);
		nameIndexes.Add(StringTable2.fmp(1901555028), 83);
		nameIndexes.Add(StringTable2.fmp(1901555009), 84);
		nameIndexes.Add(StringTable2.fmp(1901555018), 85);
		nameIndexes.Add(StringTable2.fmp(1901555063), 86);
		nameIndexes.Add(StringTable2.fmp(1901555040), 87);
		nameIndexes.Add(StringTable2.fmp(1901555053), 88);
		nameIndexes.Add(StringTable2.fmp(1901554966), 89);
		nameIndexes.Add(StringTable2.fmp(1901554947), 90);
		nameIndexes.Add(StringTable2.fmp(1901554956), 91);
		nameIndexes.Add(StringTable2.fmp(1901555001), 92);
		nameIndexes.Add(StringTable2.fmp(1901554978), 93);
		nameIndexes.Add(StringTable2.fmp(1901554991), 94);
		nameIndexes.Add(StringTable2.fmp(1901554904), 95);
		nameIndexes.Add(StringTable2.fmp(1901554885), 96);
		nameIndexes.Add(StringTable2.fmp(1901554894), 97);
		nameIndexes.Add(StringTable2.fmp(1901554939), 98);
		nameIndexes.Add(StringTable2.fmp(1901554916), 99);
		nameIndexes.Add(StringTable2.fmp(1901554833), 100);
		nameIndexes.Add(StringTable2.fmp(1901554842), 101);
		nameIndexes.Add(StringTable2.fmp(1901554823), 102);
		nameIndexes.Add(StringTable2.fmp(1901554864), 103);
		nameIndexes.Add(StringTable2.fmp(1901554877), 104);
		nameIndexes.Add(StringTable2.fmp(1901554854), 105);
		nameIndexes.Add(StringTable2.fmp(1901554771), 106);
		nameIndexes.Add(StringTable2.fmp(1901554780), 107);
		// The numbering steps from 107 straight to 109 here, so no key maps to 108. From this
		// entry on, each value is one more than its position: the 108th entry added carries 109,
		// and the 135th carries 136.
		nameIndexes.Add(StringTable2.fmp(1901554761), 109);
		nameIndexes.Add(StringTable2.fmp(1901554802), 110);
		nameIndexes.Add(StringTable2.fmp(1901554815), 111);
		nameIndexes.Add(StringTable2.fmp(1901554792), 112);
		nameIndexes.Add(StringTable2.fmp(1901554709), 113);
		nameIndexes.Add(StringTable2.fmp(1901554718), 114);
		nameIndexes.Add(StringTable2.fmp(1901554699), 115);
		nameIndexes.Add(StringTable2.fmp(1901554740), 116);
		nameIndexes.Add(StringTable2.fmp(1901554721), 117);
		nameIndexes.Add(StringTable2.fmp(1901554730), 118);
		nameIndexes.Add(StringTable2.fmp(1901554647), 119);
		nameIndexes.Add(StringTable2.fmp(1901554624), 120);
		nameIndexes.Add(StringTable2.fmp(1901554637), 121);
		nameIndexes.Add(StringTable2.fmp(1901554678), 122);
		nameIndexes.Add(StringTable2.fmp(1901554659), 123);
		nameIndexes.Add(StringTable2.fmp(1901554668), 124);
		nameIndexes.Add(StringTable2.fmp(1901554585), 125);
		nameIndexes.Add(StringTable2.fmp(1901554562), 126);
		nameIndexes.Add(StringTable2.fmp(1901554575), 127);
		nameIndexes.Add(StringTable2.fmp(1901554616), 128);
		nameIndexes.Add(StringTable2.fmp(1901554597), 129);
		nameIndexes.Add(StringTable2.fmp(1901554606), 130);
		nameIndexes.Add(StringTable2.fmp(1901554523), 131);
		nameIndexes.Add(StringTable2.fmp(1901554500), 132);
		nameIndexes.Add(StringTable2.fmp(1901554545), 133);
		nameIndexes.Add(StringTable2.fmp(1901554554), 134);
		nameIndexes.Add(StringTable2.fmp(1901554535), 135);
		// This last entry sets the largest value, 136, so the table holds 135 keys with values
		// from 1 to 136, and 108 is not among them.
		nameIndexes.Add(StringTable2.fmp(1901554448), 136);
	}
}
