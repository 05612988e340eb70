/*
 * Maps locale names, country codes and numeric locale identifiers to display names held in two
 * StyleState sets, one used when long names are requested and one for short names. The constructor
 * fills two lookup tables: one from culture names (queried lowercased) to identifiers, and one
 * from codes (queried uppercased) to the numbers 1 to 136. GetNameOrDefault, GetDisplayName and
 * GetNameForCountry each reduce their input to an identifier and pass it to GetDisplayNameForLcid.
 * That method prefers a script-specific text on the chosen StyleState and falls back to a numbered
 * slot picked by LcidToIndex. Lookups that miss yield -1 or null rather than throwing, except when
 * a null name or code reaches ToLower or ToUpper.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class LocaleMap
{
    /// <summary>
    /// Set by CopyFrom from another instance.
    /// </summary>
    internal string cultureName;

    /// <summary>
    /// Read when callers pass useLongNames true: primaryText serves Latin-script identifiers, auck
    /// serves East Asian ones, and properties holds the numbered fallback slots that LcidToIndex
    /// chooses.
    /// </summary>
    internal StyleState longNames = new StyleState();

    /// <summary>
    /// Counterpart of longNames read when useLongNames is false; GetDisplayNameForLcid and
    /// GetDisplayNameOrNull read the same three members from it.
    /// </summary>
    internal StyleState shortNames = new StyleState();

    /// <summary>
    /// Culture name to identifier, filled once by FillCultureTable; LookupLcid queries it with the
    /// name lowercased, so an entry is found only if its stored key equals that lowercase form.
    /// </summary>
    private Hashtable lcidByCultureName = new Hashtable();

    /// <summary>
    /// Code string to a number from 1 to 136, filled by FillCodeTable and queried by
    /// LookupLcidUpper with the code uppercased.
    /// </summary>
    private Hashtable indexByCode = new Hashtable();

    /// <summary>
    /// Both tables are rebuilt for every instance; Hashtable.Add throws ArgumentException on a
    /// repeated key, so each table's keys must stay distinct or construction fails.
    /// </summary>
    internal LocaleMap()
    {
        FillCultureTable(lcidByCultureName);
        FillCodeTable(indexByCode);
    }

    /// <summary>
    /// Returns -1 rather than throwing when the name is absent, the sentinel that GetDisplayName
    /// and GetDisplayNameForLcid test for; a null argument throws NullReferenceException at
    /// ToLower, which is why GetDisplayName checks for null first.
    /// </summary>
    private int LookupLcid(string v)
    {
        object value = lcidByCultureName[v.ToLower()];
        if (value == null)
        {
            return -1;
        }

        return (int)value;
    }

    /// <summary>
    /// Resolves a CountryCode to an identifier through CountryToLcid and then to a display name;
    /// the result is null whenever the chosen name set has no text for it.
    /// </summary>
    internal string GetNameForCountry(Aspose.Cells.CountryCode countryCode, bool useLongNames)
    {
        // Default is treated as USA, so it yields the same identifier, 1033, and the same name.
        if (countryCode == CountryCode.Default)
        {
            countryCode = CountryCode.USA;
        }

        int lcid = CountryToLcid(countryCode);
        return GetDisplayNameForLcid(lcid, useLongNames);
    }

    /// <summary>
    /// Returns a mix of four-digit and small values: Australia gives 3081, China 2052 and USA 1033,
    /// while France gives 12 and Germany 7. India and UnitedKingdom both give 9, so they always
    /// share a name. Every value returned here also appears as a value in FillCultureTable.
    /// </summary>
    private static int CountryToLcid(CountryCode countryCode)
    {
        switch (countryCode)
        {
            case CountryCode.Australia:
                return 3081;
            case CountryCode.Canada:
                return 4105;
            case CountryCode.China:
                return 2052;
            case CountryCode.France:
                return 12;
            case CountryCode.Germany:
                return 7;
            case CountryCode.India:
                return 9;
            case CountryCode.Italy:
                return 16;
            case CountryCode.Russia:
                return 25;
            case CountryCode.Spain:
                return 10;
            case CountryCode.UnitedKingdom:
                return 9;
            case CountryCode.USA:
                return 1033;
        }

        // Any country not listed gets 0. GetDisplayNameForLcid does not treat 0 as the -1 miss,
        // and LcidToIndex maps 0 to -1, so for these countries a name can only come from the
        // script checks.
        return 0;
    }

    /// <summary>
    /// Returns the number FillCodeTable stored for the uppercased code, from 1 to 136, or -1 when
    /// the code is absent; a null code throws at ToUpper.
    /// </summary>
    internal int LookupLcidUpper(string encoding)
    {
        object value = indexByCode[encoding.ToUpper()];
        if (value == null)
        {
            return -1;
        }

        return (int)value;
    }

    /// <summary>
    /// Maps an identifier to a slot in a StyleState's properties. Some identifiers share a slot: 17
    /// and 1041 (1041 = 1024 + 17) both give 51, and 30 and 1054 (1054 = 1024 + 30) both give 121,
    /// while 2052 and 1028 each get a slot of their own. Every other value, including -1 and 0,
    /// gives -1.
    /// </summary>
    private int LcidToIndex(int lcid)
    {
        switch (lcid)
        {
            case 2052:
                return 41;
            case 1028:
                return 42;
            case 17:
            case 1041:
                return 51;
            case 30:
            case 1054:
                return 121;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Loads the name-to-identifier pairs, with each key produced by StringTable.xjd.
    /// </summary>
    private static void FillCultureTable(Hashtable result)
    {
        // Most runs pair a small value with larger ones whose low ten bits equal it: 54 is
        // followed by 1078 = 1024 + 54, and 1 by 5121 = 5 × 1024 + 1 and 15361 = 15 × 1024 + 1.
        result.Add(StringTable.xjd(-301408604), 54);
        result.Add(StringTable.xjd(-301086054), 1078);
        result.Add(StringTable.xjd(-301408625), 28);
        result.Add(StringTable.xjd(-301086058), 1052);
        result.Add(StringTable.xjd(-301408526), 1);
        result.Add(StringTable.xjd(-301086078), 5121);
        result.Add(StringTable.xjd(-301085954), 15361);
        result.Add(StringTable.xjd(-301085974), 3073);
        result.Add(StringTable.xjd(-301085978), 2049);
        result.Add(StringTable.xjd(-301085998), 11265);
        result.Add(StringTable.xjd(-301086002), 13313);
        result.Add(StringTable.xjd(-301086150), 12289);
        result.Add(StringTable.xjd(-301086154), 4097);
        result.Add(StringTable.xjd(-301086174), 6145);
        result.Add(StringTable.xjd(-301086178), 8193);
        result.Add(StringTable.xjd(-301086198), 16385);
        result.Add(StringTable.xjd(-301086202), 1025);
        result.Add(StringTable.xjd(-301086094), 10241);
        result.Add(StringTable.xjd(-301086098), 7169);
        result.Add(StringTable.xjd(-301086118), 14337);
        result.Add(StringTable.xjd(-301086122), 9217);
        result.Add(StringTable.xjd(-301408269), 43);
        result.Add(StringTable.xjd(-301086142), 1067);
        result.Add(StringTable.xjd(-301408282), 44);
        result.Add(StringTable.xjd(-301085762), 2092);
        result.Add(StringTable.xjd(-301085779), 1068);
        result.Add(StringTable.xjd(-301408461), 45);
        result.Add(StringTable.xjd(-301085796), 1069);
        result.Add(StringTable.xjd(-301408474), 35);
        result.Add(StringTable.xjd(-301085816), 1059);
        result.Add(StringTable.xjd(-301408503), 2);
        result.Add(StringTable.xjd(-301085820), 1026);
        result.Add(StringTable.xjd(-301408429), 3);
        result.Add(StringTable.xjd(-301085712), 1027);
        result.Add(StringTable.xjd(-301085716), 3076);
        result.Add(StringTable.xjd(-301085736), 5124);
        // 2052 is China's value in CountryToLcid and one that LcidToIndex maps to slot 41.
        result.Add(StringTable.xjd(-301085740), 2052);
        result.Add(StringTable.xjd(-301085760), 4);
        result.Add(StringTable.xjd(-301085901), 4100);
        // 1028 gets slot 42 from LcidToIndex.
        result.Add(StringTable.xjd(-301085905), 1028);
        // 31748 = 31 × 1024 + 4 is the largest value in the table; it shares its low ten bits with
        // the 4 above it.
        result.Add(StringTable.xjd(-301085925), 31748);
        result.Add(StringTable.xjd(-301409078), 26);
        result.Add(StringTable.xjd(-301085930), 1050);
        result.Add(StringTable.xjd(-301425738), 5);
        result.Add(StringTable.xjd(-301085950), 1029);
        result.Add(StringTable.xjd(-301409239), 6);
        result.Add(StringTable.xjd(-301085826), 1030);
        result.Add(StringTable.xjd(-301351522), 101);
        result.Add(StringTable.xjd(-301085846), 1125);
        result.Add(StringTable.xjd(-301409265), 19);
        result.Add(StringTable.xjd(-301085851), 2067);
        result.Add(StringTable.xjd(-301085871), 1043);
        // 9 is what CountryToLcid returns for both India and UnitedKingdom.
        result.Add(StringTable.xjd(-301409170), 9);
        // 3081 = 3 × 1024 + 9 is the value CountryToLcid gives Australia; 4105, two lines on, is
        // Canada's.
        result.Add(StringTable.xjd(-301085875), 3081);
        result.Add(StringTable.xjd(-301086535), 10249);
        result.Add(StringTable.xjd(-301086539), 4105);
        result.Add(StringTable.xjd(-301086559), 9225);
        result.Add(StringTable.xjd(-301086563), 6153);
        result.Add(StringTable.xjd(-301086583), 8201);
        result.Add(StringTable.xjd(-301086587), 5129);
        result.Add(StringTable.xjd(-301086479), 13321);
        result.Add(StringTable.xjd(-301086483), 7177);
        result.Add(StringTable.xjd(-301086503), 11273);
        result.Add(StringTable.xjd(-301086507), 2057);
        // 1033 is the identifier GetNameForCountry ends up with for both USA and Default.
        result.Add(StringTable.xjd(-301293852), 1033);
        result.Add(StringTable.xjd(-301086527), 12297);
        result.Add(StringTable.xjd(-301409007), 37);
        result.Add(StringTable.xjd(-301086659), 1061);
        result.Add(StringTable.xjd(-301409020), 56);
        result.Add(StringTable.xjd(-301086679), 1080);
        result.Add(StringTable.xjd(-301408913), 41);
        result.Add(StringTable.xjd(-301086683), 1065);
        result.Add(StringTable.xjd(-301408942), 11);
        result.Add(StringTable.xjd(-301086703), 1035);
        // 12 is France's value in CountryToLcid; the values after it, from 2060 = 2 × 1024 + 12
        // through 4108 = 4 × 1024 + 12, share its low ten bits.
        result.Add(StringTable.xjd(-301408955), 12);
        result.Add(StringTable.xjd(-301086707), 2060);
        result.Add(StringTable.xjd(-301086599), 3084);
        result.Add(StringTable.xjd(-301086603), 1036);
        result.Add(StringTable.xjd(-301086623), 5132);
        result.Add(StringTable.xjd(-301086627), 6156);
        result.Add(StringTable.xjd(-301086647), 4108);
        result.Add(StringTable.xjd(-301411833), 86);
        result.Add(StringTable.xjd(-301086651), 1110);
        result.Add(StringTable.xjd(-301411734), 55);
        result.Add(StringTable.xjd(-301086287), 1079);
        // 7 is Germany's value in CountryToLcid, just as 16 is Italy's and 25 is Russia's further
        // down.
        result.Add(StringTable.xjd(-301411413), 7);
        result.Add(StringTable.xjd(-301086291), 3079);
        result.Add(StringTable.xjd(-301086311), 1031);
        result.Add(StringTable.xjd(-301086315), 5127);
        result.Add(StringTable.xjd(-301086335), 4103);
        result.Add(StringTable.xjd(-301086211), 2055);
        result.Add(StringTable.xjd(-301411346), 8);
        result.Add(StringTable.xjd(-301086231), 1032);
        result.Add(StringTable.xjd(-301411375), 71);
        result.Add(StringTable.xjd(-301086235), 1095);
        result.Add(StringTable.xjd(-301411388), 13);
        result.Add(StringTable.xjd(-301086255), 1037);
        result.Add(StringTable.xjd(-301411537), 57);
        result.Add(StringTable.xjd(-301086259), 1081);
        result.Add(StringTable.xjd(-301411566), 14);
        result.Add(StringTable.xjd(-301086407), 1038);
        result.Add(StringTable.xjd(-301411579), 15);
        result.Add(StringTable.xjd(-301086411), 1039);
        result.Add(StringTable.xjd(-301379500), 33);
        result.Add(StringTable.xjd(-301086431), 1057);
        result.Add(StringTable.xjd(-301411484), 16);
        result.Add(StringTable.xjd(-301086435), 1040);
        result.Add(StringTable.xjd(-301086455), 2064);
        // 17 and the 1041 after it both reach slot 51 through LcidToIndex.
        result.Add(StringTable.xjd(-301412165), 17);
        result.Add(StringTable.xjd(-301086459), 1041);
        result.Add(StringTable.xjd(-301412178), 75);
        result.Add(StringTable.xjd(-301086351), 1099);
        result.Add(StringTable.xjd(-301412207), 63);
        result.Add(StringTable.xjd(-301086355), 1087);
        result.Add(StringTable.xjd(-301412220), 87);
        result.Add(StringTable.xjd(-301086375), 1111);
        result.Add(StringTable.xjd(-301412115), 18);
        result.Add(StringTable.xjd(-301086380), 1042);
        result.Add(StringTable.xjd(-301412144), 64);
        result.Add(StringTable.xjd(-301086400), 1088);
        result.Add(StringTable.xjd(-301412293), 38);
        result.Add(StringTable.xjd(-301084996), 1062);
        result.Add(StringTable.xjd(-301412306), 39);
        result.Add(StringTable.xjd(-301085016), 1063);
        result.Add(StringTable.xjd(-301412335), 47);
        result.Add(StringTable.xjd(-301085020), 1071);
        result.Add(StringTable.xjd(-301411945), 62);
        result.Add(StringTable.xjd(-301085040), 2110);
        result.Add(StringTable.xjd(-301085044), 1086);
        result.Add(StringTable.xjd(-301417193), 78);
        result.Add(StringTable.xjd(-301084936), 1102);
        result.Add(StringTable.xjd(-301420401), 80);
        result.Add(StringTable.xjd(-301084940), 1104);
        result.Add(StringTable.xjd(-301411892), 20);
        result.Add(StringTable.xjd(-301084960), 1044);
        result.Add(StringTable.xjd(-301084964), 2068);
        result.Add(StringTable.xjd(-301412050), 21);
        result.Add(StringTable.xjd(-301084984), 1045);
        result.Add(StringTable.xjd(-301412079), 22);
        result.Add(StringTable.xjd(-301084988), 1046);
        result.Add(StringTable.xjd(-301085136), 2070);
        result.Add(StringTable.xjd(-301411984), 70);
        result.Add(StringTable.xjd(-301085140), 1094);
        result.Add(StringTable.xjd(-301410641), 24);
        result.Add(StringTable.xjd(-301085160), 1048);
        result.Add(StringTable.xjd(-301410674), 25);
        result.Add(StringTable.xjd(-301085164), 1049);
        result.Add(StringTable.xjd(-301410579), 79);
        result.Add(StringTable.xjd(-301085184), 1103);
        result.Add(StringTable.xjd(-301085060), 3098);
        result.Add(StringTable.xjd(-301085085), 2074);
        result.Add(StringTable.xjd(-301410762), 27);
        result.Add(StringTable.xjd(-301085102), 1051);
        result.Add(StringTable.xjd(-301410791), 36);
        result.Add(StringTable.xjd(-301085106), 1060);
        // 10 is Spain's value in CountryToLcid; the run that follows, such as 3082 = 3 × 1024 + 10
        // and 20490 = 20 × 1024 + 10, shares its low ten bits.
        result.Add(StringTable.xjd(-301410321), 10);
        result.Add(StringTable.xjd(-301084742), 11274);
        result.Add(StringTable.xjd(-301084746), 16394);
        result.Add(StringTable.xjd(-301084766), 13322);
        result.Add(StringTable.xjd(-301084770), 9226);
        result.Add(StringTable.xjd(-301084790), 5130);
        result.Add(StringTable.xjd(-301084794), 7178);
        result.Add(StringTable.xjd(-301084686), 12298);
        result.Add(StringTable.xjd(-301084690), 17418);
        result.Add(StringTable.xjd(-301084710), 4106);
        result.Add(StringTable.xjd(-301084714), 18442);
        result.Add(StringTable.xjd(-301084734), 2058);
        result.Add(StringTable.xjd(-301084866), 19466);
        result.Add(StringTable.xjd(-301084886), 6154);
        result.Add(StringTable.xjd(-301084890), 15370);
        result.Add(StringTable.xjd(-301084910), 10250);
        result.Add(StringTable.xjd(-301084914), 20490);
        result.Add(StringTable.xjd(-301084806), 3082);
        result.Add(StringTable.xjd(-301084810), 14346);
        result.Add(StringTable.xjd(-301084830), 8202);
        result.Add(StringTable.xjd(-301411292), 65);
        result.Add(StringTable.xjd(-301084834), 1089);
        result.Add(StringTable.xjd(-301411313), 29);
        result.Add(StringTable.xjd(-301084854), 2077);
        result.Add(StringTable.xjd(-301084858), 1053);
        result.Add(StringTable.xjd(-301411218), 90);
        result.Add(StringTable.xjd(-301085518), 1114);
        result.Add(StringTable.xjd(-301411241), 73);
        result.Add(StringTable.xjd(-301085523), 1097);
        result.Add(StringTable.xjd(-301410890), 68);
        result.Add(StringTable.xjd(-301085543), 1092);
        result.Add(StringTable.xjd(-301410919), 74);
        result.Add(StringTable.xjd(-301085547), 1098);
        // 30 and the 1054 after it both reach slot 121 through LcidToIndex.
        result.Add(StringTable.xjd(-301423263), 30);
        result.Add(StringTable.xjd(-301085567), 1054);
        result.Add(StringTable.xjd(-301410845), 31);
        result.Add(StringTable.xjd(-301085443), 1055);
        result.Add(StringTable.xjd(-301410858), 34);
        result.Add(StringTable.xjd(-301085463), 1058);
        result.Add(StringTable.xjd(-301411015), 32);
        result.Add(StringTable.xjd(-301085467), 1056);
        result.Add(StringTable.xjd(-301411048), 67);
        result.Add(StringTable.xjd(-301085487), 2115);
        result.Add(StringTable.xjd(-301085504), 1091);
        result.Add(StringTable.xjd(-301410955), 42);
        result.Add(StringTable.xjd(-301085641), 1066);
    }

    /// <summary>
    /// Assigns the numbers 1 upward to code strings in the order listed; LookupLcidUpper returns
    /// these numbers, not identifiers from FillCultureTable.
    /// </summary>
    private static void FillCodeTable(Hashtable result)
    {
        result.Add(StringTable.xjd(-301085661), 1);
        result.Add(StringTable.xjd(-301085672), 2);
        result.Add(StringTable.xjd(-301085675), 3);
        result.Add(StringTable.xjd(-301085694), 4);
        result.Add(StringTable.xjd(-301085569), 5);
        result.Add(StringTable.xjd(-301085580), 6);
        result.Add(StringTable.xjd(-301085599), 7);
        result.Add(StringTable.xjd(-301085602), 8);
        result.Add(StringTable.xjd(-301085621), 9);
        result.Add(StringTable.xjd(-301085632), 10);
        result.Add(StringTable.xjd(-301085251), 11);
        result.Add(StringTable.xjd(-301085270), 12);
        result.Add(StringTable.xjd(-301085273), 13);
        result.Add(StringTable.xjd(-301085284), 14);
        result.Add(StringTable.xjd(-301085303), 15);
        result.Add(StringTable.xjd(-301085306), 16);
        result.Add(StringTable.xjd(-301085197), 17);
        result.Add(StringTable.xjd(-301085208), 18);
        result.Add(StringTable.xjd(-301085211), 19);
        result.Add(StringTable.xjd(-301085230), 20);
        result.Add(StringTable.xjd(-301085233), 21);
        result.Add(StringTable.xjd(-301085244), 22);
        result.Add(StringTable.xjd(-301085391), 23);
        result.Add(StringTable.xjd(-301085394), 24);
        result.Add(StringTable.xjd(-301085413), 25);
        result.Add(StringTable.xjd(-301085424), 26);
        result.Add(StringTable.xjd(-301085427), 27);
        result.Add(StringTable.xjd(-301085318), 28);
        result.Add(StringTable.xjd(-301085321), 29);
        result.Add(StringTable.xjd(-301085332), 30);
        result.Add(StringTable.xjd(-301085351), 31);
        result.Add(StringTable.xjd(-301085354), 32);
        result.Add(StringTable.xjd(-301085373), 33);
        result.Add(StringTable.xjd(-301088072), 34);
        result.Add(StringTable.xjd(-301088075), 35);
        result.Add(StringTable.xjd(-301088094), 36);
        result.Add(StringTable.xjd(-301088097), 37);
        result.Add(StringTable.xjd(-301088108), 38);
        result.Add(StringTable.xjd(-301088127), 39);
        result.Add(StringTable.xjd(-301088002), 40);
        result.Add(StringTable.xjd(-301088021), 41);
        result.Add(StringTable.xjd(-301088032), 42);
        result.Add(StringTable.xjd(-301088035), 43);
        result.Add(StringTable.xjd(-301088054), 44);
        result.Add(StringTable.xjd(-301088057), 45);
        result.Add(StringTable.xjd(-301088196), 46);
        result.Add(StringTable.xjd(-301088215), 47);
        result.Add(StringTable.xjd(-301088218), 48);
        result.Add(StringTable.xjd(-301088237), 49);
        result.Add(StringTable.xjd(-301088248), 50);
        result.Add(StringTable.xjd(-301088251), 51);
        result.Add(StringTable.xjd(-301088142), 52);
        result.Add(StringTable.xjd(-301088145), 53);
        result.Add(StringTable.xjd(-301088156), 54);
        result.Add(StringTable.xjd(-301088175), 55);
        result.Add(StringTable.xjd(-301088178), 56);
        result.Add(StringTable.xjd(-301087813), 57);
        result.Add(StringTable.xjd(-301087824), 58);
        result.Add(StringTable.xjd(-301087827), 59);
        result.Add(StringTable.xjd(-301087846), 60);
        result.Add(StringTable.xjd(-301087849), 61);
        result.Add(StringTable.xjd(-301087860), 62);
        result.Add(StringTable.xjd(-301087751), 63);
        result.Add(StringTable.xjd(-301087754), 64);
        result.Add(StringTable.xjd(-301087773), 65);
        result.Add(StringTable.xjd(-301087784), 66);
        result.Add(StringTable.xjd(-301087787), 67);
        result.Add(StringTable.xjd(-301087806), 68);
        result.Add(StringTable.xjd(-301087937), 69);
        result.Add(StringTable.xjd(-301087948), 70);
        result.Add(StringTable.xjd(-301087967), 71);
        result.Add(StringTable.xjd(-301087970), 72);
        result.Add(StringTable.xjd(-301087989), 73);
        result.Add(StringTable.xjd(-301088000), 74);
        result.Add(StringTable.xjd(-301087875), 75);
        result.Add(StringTable.xjd(-301087894), 76);
        result.Add(StringTable.xjd(-301087897), 77);
        result.Add(StringTable.xjd(-301087908), 78);
        result.Add(StringTable.xjd(-301087927), 79);
        result.Add(StringTable.xjd(-301087930), 80);
        result.Add(StringTable.xjd(-301088589), 81);
        result.Add(StringTable.xjd(-301088600), 82);
        result.Add(StringTable.xjd(-301088603), 83);
        result.Add(StringTable.xjd(-301088622), 84);
        result.Add(StringTable.xjd(-301088625), 85);
        result.Add(StringTable.xjd(-301088636), 86);
        result.Add(StringTable.xjd(-301088527), 87);
        result.Add(StringTable.xjd(-301088530), 88);
        result.Add(StringTable.xjd(-301088549), 89);
        result.Add(StringTable.xjd(-301088560), 90);
        result.Add(StringTable.xjd(-301088563), 91);
        result.Add(StringTable.xjd(-301088710), 92);
        result.Add(StringTable.xjd(-301088713), 93);
        result.Add(StringTable.xjd(-301088724), 94);
        result.Add(StringTable.xjd(-301088743), 95);
        result.Add(StringTable.xjd(-301088746), 96);
        result.Add(StringTable.xjd(-301088765), 97);
        result.Add(StringTable.xjd(-301088648), 98);
        result.Add(StringTable.xjd(-301088651), 99);
        result.Add(StringTable.xjd(-301088670), 100);
        result.Add(StringTable.xjd(-301088673), 101);
        result.Add(StringTable.xjd(-301088684), 102);
        result.Add(StringTable.xjd(-301088703), 103);
        result.Add(StringTable.xjd(-301458939), 104);
        result.Add(StringTable.xjd(-301088322), 105);
        result.Add(StringTable.xjd(-301088341), 106);
        result.Add(StringTable.xjd(-301088352), 107);
        // The sequence steps from 107 to 109 here, so no code maps to 108.
        result.Add(StringTable.xjd(-301088355), 109);
        result.Add(StringTable.xjd(-301088374), 110);
        result.Add(StringTable.xjd(-301088377), 111);
        result.Add(StringTable.xjd(-301088260), 112);
        result.Add(StringTable.xjd(-301088279), 113);
        result.Add(StringTable.xjd(-301088282), 114);
        result.Add(StringTable.xjd(-301088301), 115);
        result.Add(StringTable.xjd(-301088312), 116);
        result.Add(StringTable.xjd(-301088315), 117);
        result.Add(StringTable.xjd(-301088462), 118);
        result.Add(StringTable.xjd(-301088465), 119);
        result.Add(StringTable.xjd(-301088476), 120);
        result.Add(StringTable.xjd(-301088495), 121);
        result.Add(StringTable.xjd(-301088498), 122);
        result.Add(StringTable.xjd(-301088389), 123);
        result.Add(StringTable.xjd(-301088400), 124);
        result.Add(StringTable.xjd(-301088403), 125);
        result.Add(StringTable.xjd(-301088422), 126);
        result.Add(StringTable.xjd(-301088425), 127);
        result.Add(StringTable.xjd(-301088436), 128);
        result.Add(StringTable.xjd(-301087047), 129);
        result.Add(StringTable.xjd(-301087050), 130);
        result.Add(StringTable.xjd(-301087069), 131);
        result.Add(StringTable.xjd(-301087080), 132);
        result.Add(StringTable.xjd(-301087083), 133);
        result.Add(StringTable.xjd(-301087102), 134);
        result.Add(StringTable.xjd(-301086977), 135);
        // 136 is the highest number any code receives.
        result.Add(StringTable.xjd(-301086988), 136);
    }

    /// <summary>
    /// Uses localizedName whenever it is non-null and falls back to localeName otherwise; an empty
    /// localizedName is not treated as missing.
    /// </summary>
    internal string GetNameOrDefault(string localizedName, string localeName, bool useLongNames)
    {
        string v = (localizedName == null ? localeName : localizedName);
        return GetDisplayName(v, useLongNames);
    }

    /// <summary>
    /// Returns null for a null name or one absent from the culture table; otherwise delegates to
    /// GetDisplayNameForLcid.
    /// </summary>
    internal string GetDisplayName(string localeName, bool useLongNames)
    {
        if (localeName == null)
        {
            return null;
        }

        int lcid = LookupLcid(localeName);
        if (lcid == -1)
        {
            return null;
        }

        return GetDisplayNameForLcid(lcid, useLongNames);
    }

    /// <summary>
    /// Chooses longNames or shortNames, tries the script-specific text, and if that stays null
    /// tries the numbered slot from LcidToIndex. For example, when 1041 takes neither script
    /// branch, LcidToIndex gives 51 and the text comes from properties[51] of the chosen set, or
    /// null if that slot is empty.
    /// </summary>
    internal string GetDisplayNameForLcid(int lcid, bool useLongNames)
    {
        // -1 is the miss value from LookupLcid, so callers can pass that result straight through.
        if (lcid == -1)
        {
            return null;
        }

        StyleState names = (useLongNames ? longNames : shortNames);
        string result = null;
        // The branches are exclusive: a Latin-script identifier with a null primaryText never
        // tries auck and goes straight to the slot fallback.
        if (LocaleCodeMapper.IsLatinScriptLcid(lcid))
        {
            if (names.primaryText != null)
            {
                result = names.primaryText;
            }
        }
        else if (LocaleCodeMapper.IsEastAsianLcid(lcid) && names.auck != null)
        {
            result = names.auck;
        }

        if (result == null)
        {
            // Reached both when no script branch applied and when the chosen text was null.
            int cc = LcidToIndex(lcid);
            if (cc != -1)
            {
                // Picks the same set that names already holds.
                if (useLongNames)
                {
                    object value = longNames.properties[cc];
                    if (value != null)
                    {
                        result = (string)value;
                    }
                }
                else
                {
                    object value = shortNames.properties[cc];
                    if (value != null)
                    {
                        result = (string)value;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Reads only the numbered slot from LcidToIndex, skipping the primaryText and auck checks of
    /// GetDisplayNameForLcid; any identifier LcidToIndex does not list, -1 included, returns null.
    /// </summary>
    internal string GetDisplayNameOrNull(int lcid, bool useLongNames)
    {
        string result = null;
        int lcc = LcidToIndex(lcid);
        if (lcc != -1)
        {
            if (useLongNames)
            {
                object value = longNames.properties[lcc];
                if (value != null)
                {
                    result = (string)value;
                }
            }
            else
            {
                object value = shortNames.properties[lcc];
                if (value != null)
                {
                    result = (string)value;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Takes cultureName and both name sets from ui, leaving this instance's two lookup tables as
    /// its constructor built them; a null ui throws NullReferenceException.
    /// </summary>
    internal void CopyFrom(LocaleMap ui)
    {
        cultureName = ui.cultureName;
        longNames = ui.longNames;
        shortNames = ui.shortNames;
    }
}
