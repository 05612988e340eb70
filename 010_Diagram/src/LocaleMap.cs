/*
 * Converts between locale identifiers (LCIDs, mostly held as short), culture name strings,
 * CountryCode values and CultureInfo objects. No name text is spelled out here. Both directions
 * fetch it from StringTable.GetString2 by integer key, and the same key often appears on both
 * sides: CultureNameFromLcid(12) and the language fallback of LcidFromCultureParts, which maps
 * that string back to 12, share one entry. NormalizeLcid uses CultureNameFromLcid as its
 * membership test, clearing high bits until an entry is found. LcidFromCultureName splits a dashed
 * name and passes the parts to LcidFromCultureParts. Lookups that find nothing return 0, null or
 * CountryCode.Default.
 */
using System.Globalization;
using Aspose.Diagram;

/// <summary>
/// The class has no fields, so its static lookups keep no state between calls and can be called in
/// any order.
/// </summary>
internal sealed class LocaleMap
{
    /// <summary>
    /// Tests membership in a fixed list rather than by bit arithmetic. Every listed value has low
    /// byte 9 (for example 1033 = 4 * 256 + 9 and 18441 = 72 * 256 + 9), but the list does not hold
    /// every such value. 16393 = 16 * 1024 + 9 and 17417 are absent and give false.
    /// SamePrimaryLanguage(x, 9) is the call that accepts every value with that low byte.
    /// </summary>
    public static bool IsEnglishLcid(int lcid)
    {
        switch (lcid)
        {
            // 9 has all sublanguage bits above the low 10 bits at zero. Every other entry adds a
            // nonzero sublanguage on top of it, for example 2057 = 2 * 1024 + 9.
            case 9:
            case 1033:
            case 2057:
            case 3081:
            case 4105:
            case 5129:
            case 6153:
            case 7177:
            case 8201:
            case 9225:
            case 10249:
            case 11273:
            case 12297:
            case 13321:
            case 18441:
                return true;
            // Anything off the list gives false, including 0, negative input and other values that
            // share low byte 9.
            default:
                return false;
        }
    }
    /// <summary>
    /// Also a fixed list, whose entries fall into three low-byte groups: 4, 17 and 18. Low byte 4
    /// covers 4, 1028, 2052, 3076, 4100, 5124 and 31748. 17 and 18 appear only as themselves and
    /// with sublanguage 1 (1041 = 1024 + 17, 1042 = 1024 + 18). CountryFromLcid ties 17 and 1041 to
    /// CountryCode.Japan, 18 and 1042 to CountryCode.SouthKorea, 1028 to CountryCode.Taiwan and
    /// 2052 to CountryCode.China, so every one of those identifiers passes this test.
    /// </summary>
    public static bool IsCjkLcid(int lcid)
    {
        switch (lcid)
        {
            case 4:
            case 17:
            case 18:
            case 1028:
            case 1041:
            case 1042:
            case 2052:
            case 3076:
            case 4100:
            case 5124:
            // 31748 = 31 * 1024 + 4 still fits in a short, since it is below 32767. It is also the
            // value LcidFromCultureParts returns for one region key.
            case 31748:
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Compares only the low 8 bits of each identifier. Example: 1033 &amp; 255 = 9 and 2057 &amp;
    /// 255 = 9 (2057 = 2048 + 9), so the result is true. 1033 and 1036 give 9 versus 12, so the
    /// result is false. Only 8 of the 10 primary-language bits take part, so values that differ
    /// only in bits 8 or 9, such as 9 and 265, also compare equal.
    /// </summary>
    public static bool SamePrimaryLanguage(short first, short second)
    {
        // Each short is widened to int with sign extension before the mask, so a negative short
        // still contributes just its low byte; -1 & 255 = 255.
        return (first & 255) == (second & 255);
    }
    /// <summary>
    /// Finds the closest identifier that CultureNameFromLcid knows, using the name lookup only as a
    /// yes/no test. A known input comes back unchanged. Otherwise the masks 4095, 2047 and 255 are
    /// tried in that order, and 0 is returned when even the low byte has no name. Example: 17417 is
    /// not in the table, but 17417 &amp; 4095 = 1033 is, so 1033 is returned. For 3080, masking
    /// with 4095 leaves 3080, which is unknown; then 3080 &amp; 2047 = 1032 is found.
    /// </summary>
    public static short NormalizeLcid(short lcid)
    {
        // Trying the widest mask first keeps as many sublanguage bits as possible, so an
        // identifier the table knows is never reduced to a shorter form.
        if (LocaleMap.CultureNameFromLcid(lcid) != null)
        {
            return lcid;
        }
        // 4095 keeps the low 12 bits and clears bits 12 to 15. The cast back to short is always
        // non-negative here, even for a negative input.
        if (LocaleMap.CultureNameFromLcid((short)(lcid & 4095)) != null)
        {
            return (short)(lcid & 4095);
        }
        // 2047 keeps the low 11 bits. This step differs from the previous one only when bit 11 is
        // set, as in 3080 = 0xC08, which becomes 1032.
        if (LocaleMap.CultureNameFromLcid((short)(lcid & 2047)) != null)
        {
            return (short)(lcid & 2047);
        }
        // The last step keeps the low byte. It succeeds when one of the entries from 1 to 101 in
        // CultureNameFromLcid has that value. Example: 1047 is unknown, and 1047 & 255 = 23 has no
        // entry either, so 1047 ends as 0.
        if (LocaleMap.CultureNameFromLcid((short)(lcid & 255)) != null)
        {
            return (short)(lcid & 255);
        }
        // No step found a name. CultureNameFromLcid(0) is null, so an input of 0 also comes out as
        // 0, and so does -1, which passes through 4095, 2047 and 255 without a hit.
        return 0;
    }
    /// <summary>
    /// Maps an identifier to its culture name. Nested range checks narrow lcid to one small switch,
    /// and the text comes from StringTable.GetString2 with a fixed integer key. Any value not
    /// listed gives null, including 0 and every negative short; those take the lower branch and
    /// match no case there. NormalizeLcid treats a non-null result as proof that an identifier is
    /// known, so adding a case here widens what NormalizeLcid keeps.
    /// </summary>
    public static string CultureNameFromLcid(short lcid)
    {
        // The range tests form a search tree. A case is reachable only if it lies inside every
        // bound on its path, so a new identifier must go into the switch whose bounds contain it,
        // or it will never match. Values above 8193 take this branch; 8193 itself is handled in
        // the lower half.
        if (lcid > 8193)
        {
            // The upper half splits again at 13322; the values from 14337 to 31748 go to the outer
            // else.
            if (lcid <= 13322)
            {
                if (lcid <= 10250)
                {
                    // Only three values between 8194 and 9217 are listed: 8201, 8202 and 9217.
                    // Every other number in that range falls through to null.
                    if (lcid <= 9217)
                    {
                        switch (lcid)
                        {
                            case 8201:
                                // The identifier is tied to its name only by the key passed to
                                // StringTable.GetString2. Changing a key changes the returned name
                                // and gives no other sign.
                                return StringTable.GetString2(-231461997);
                            case 8202:
                                return StringTable.GetString2(-231463569);
                            case 9217:
                                return StringTable.GetString2(-231461832);
                        }
                    }
                    else
                    {
                        switch (lcid)
                        {
                            case 9225:
                                return StringTable.GetString2(-231461961);
                            case 9226:
                                return StringTable.GetString2(-231463389);
                            case 10241:
                                return StringTable.GetString2(-231461796);
                            case 10249:
                                return StringTable.GetString2(-231461969);
                            case 10250:
                                return StringTable.GetString2(-231463233);
                        }
                    }
                }
                else
                {
                    // This covers 10251 to 12289; the next switch takes 12290 to 13322.
                    if (lcid <= 12289)
                    {
                        switch (lcid)
                        {
                            case 11265:
                                return StringTable.GetString2(-231461444);
                            case 11273:
                                return StringTable.GetString2(-231462333);
                            case 11274:
                                return StringTable.GetString2(-231463353);
                            case 12289:
                                return StringTable.GetString2(-231461500);
                        }
                    }
                    else
                    {
                        switch (lcid)
                        {
                            case 12297:
                                return StringTable.GetString2(-231462337);
                            case 12298:
                                return StringTable.GetString2(-231463393);
                            case 13313:
                                return StringTable.GetString2(-231461456);
                            case 13321:
                                return StringTable.GetString2(-231462277);
                            case 13322:
                                return StringTable.GetString2(-231463377);
                        }
                    }
                }
            }
            else
            {
                // This covers 14337 to 16385. Each value here is a multiple of 1024 plus a small
                // base, for example 14346 = 14 * 1024 + 10.
                if (lcid <= 16385)
                {
                    switch (lcid)
                    {
                        case 14337:
                            return StringTable.GetString2(-231461852);
                        case 14346:
                            return StringTable.GetString2(-231463269);
                        case 15361:
                            return StringTable.GetString2(-231461440);
                        case 15370:
                            return StringTable.GetString2(-231463253);
                        case 16385:
                            return StringTable.GetString2(-231461772);
                    }
                }
                else
                {
                    if (lcid <= 18442)
                    {
                        switch (lcid)
                        {
                            case 16393:
                                return StringTable.GetString2(-231461985);
                            case 16394:
                                return StringTable.GetString2(-231463333);
                            case 17418:
                                return StringTable.GetString2(-231463405);
                            case 18441:
                                return StringTable.GetString2(-231462349);
                            case 18442:
                                return StringTable.GetString2(-231463173);
                        }
                    }
                    else
                    {
                        // Values above 18442. Case order inside a C# switch has no effect on
                        // matching, so 31748 can be listed first. 19466 and 20490 (19 * 1024 + 10
                        // and 20 * 1024 + 10) share low byte 10 with 9226 and 10250.
                        switch (lcid)
                        {
                            case 31748:
                                return StringTable.GetString2(-231462063);
                            case 19466:
                                return StringTable.GetString2(-231463229);
                            case 20490:
                                return StringTable.GetString2(-231463245);
                        }
                    }
                }
            }
        }
        else
        {
            // Values up to 8193, including 0 and all negatives. The first switch holds the entries
            // from 1 to 101, whose sublanguage bits are zero. It also holds the sublanguage-1 and
            // sublanguage-2 entries (1025 to 1125 and 2049 to 2115), and 3073.
            if (lcid <= 3073)
            {
                switch (lcid)
                {
                    // The key used here for 1 is the same one LcidFromCultureParts compares
                    // language against to return 1, so the name and its reverse lookup share a
                    // table entry. The entries for 3 and 12 follow the same pattern.
                    case 1:
                        return StringTable.GetString2(-231461381);
                    case 2:
                        return StringTable.GetString2(-231461722);
                    case 3:
                        return StringTable.GetString2(-231461709);
                    case 4:
                        return StringTable.GetString2(-231462028);
                    case 5:
                        return StringTable.GetString2(-231462086);
                    case 6:
                        return StringTable.GetString2(-231462137);
                    case 7:
                        return StringTable.GetString2(-231462570);
                    case 8:
                        return StringTable.GetString2(-231462637);
                    case 9:
                        return StringTable.GetString2(-231461950);
                    case 10:
                        return StringTable.GetString2(-231463346);
                    case 11:
                        return StringTable.GetString2(-231462202);
                    case 12:
                        return StringTable.GetString2(-231462189);
                    case 13:
                        return StringTable.GetString2(-231462459);
                    case 14:
                        return StringTable.GetString2(-231462465);
                    case 15:
                        return StringTable.GetString2(-231462524);
                    case 16:
                        return StringTable.GetString2(-231462811);
                    case 17:
                        return StringTable.GetString2(-231462842);
                    case 18:
                        return StringTable.GetString2(-231462676);
                    case 19:
                        return StringTable.GetString2(-231461919);
                    case 20:
                        return StringTable.GetString2(-231463080);
                    case 21:
                        return StringTable.GetString2(-231463111);
                    case 22:
                        return StringTable.GetString2(-231470051);
                    // 23 is not listed, so CultureNameFromLcid(23) is null. Other gaps in the run
                    // from 1 to 101, such as 40, 46 and 48 to 53, behave the same way in
                    // NormalizeLcid's last step.
                    case 24:
                        return StringTable.GetString2(-231462917);
                    case 25:
                        return StringTable.GetString2(-231462976);
                    case 26:
                        return StringTable.GetString2(-231472253);
                    case 27:
                        return StringTable.GetString2(-231463020);
                    case 28:
                        return StringTable.GetString2(-231461394);
                    case 29:
                        return StringTable.GetString2(-231463608);
                    case 30:
                        return StringTable.GetString2(-231472749);
                    case 31:
                        return StringTable.GetString2(-231469585);
                    case 32:
                        return StringTable.GetString2(-231463469);
                    case 33:
                        return StringTable.GetString2(-231419561);
                    case 34:
                        return StringTable.GetString2(-231463482);
                    case 35:
                        return StringTable.GetString2(-231461671);
                    case 36:
                        return StringTable.GetString2(-231463327);
                    case 37:
                        return StringTable.GetString2(-231462393);
                    case 38:
                        return StringTable.GetString2(-231462714);
                    case 39:
                        return StringTable.GetString2(-231462701);
                    case 41:
                        return StringTable.GetString2(-231462151);
                    case 42:
                        return StringTable.GetString2(-231463533);
                    case 43:
                        return StringTable.GetString2(-231461876);
                    case 44:
                        return StringTable.GetString2(-231461863);
                    case 45:
                        return StringTable.GetString2(-231461684);
                    case 47:
                        return StringTable.GetString2(-231462728);
                    case 54:
                        return StringTable.GetString2(-231461631);
                    case 55:
                        return StringTable.GetString2(-231462583);
                    case 56:
                        return StringTable.GetString2(-231462164);
                    case 57:
                        return StringTable.GetString2(-231462446);
                    case 62:
                        return StringTable.GetString2(-231462779);
                    case 63:
                        return StringTable.GetString2(-231462856);
                    case 64:
                        return StringTable.GetString2(-231462663);
                    case 65:
                        return StringTable.GetString2(-231463581);
                    case 67:
                        return StringTable.GetString2(-231463496);
                    case 68:
                        return StringTable.GetString2(-231473081);
                    case 70:
                        return StringTable.GetString2(-231462930);
                    case 71:
                        return StringTable.GetString2(-231462408);
                    case 73:
                        return StringTable.GetString2(-231463632);
                    case 74:
                        return StringTable.GetString2(-231463663);
                    case 75:
                        return StringTable.GetString2(-231462829);
                    case 78:
                        return StringTable.GetString2(-231463066);
                    case 79:
                        return StringTable.GetString2(-231462995);
                    case 80:
                        return StringTable.GetString2(-231463053);
                    case 86:
                        return StringTable.GetString2(-231462532);
                    case 87:
                        return StringTable.GetString2(-231462907);
                    case 90:
                        return StringTable.GetString2(-231463639);
                    // 101 is the only entry above 90 in this run. The language fallback in
                    // LcidFromCultureParts compares against the same key and returns 101.
                    case 101:
                        return StringTable.GetString2(-231431537);
                    case 1025:
                        return StringTable.GetString2(-231461816);
                    case 1026:
                        return StringTable.GetString2(-231461697);
                    case 1027:
                        return StringTable.GetString2(-231461756);
                    case 1028:
                        return StringTable.GetString2(-231462051);
                    case 1029:
                        return StringTable.GetString2(-231462093);
                    case 1030:
                        return StringTable.GetString2(-231462120);
                    case 1031:
                        return StringTable.GetString2(-231462621);
                    case 1032:
                        return StringTable.GetString2(-231462428);
                    case 1033:
                        return StringTable.GetString2(-231462357);
                    case 1035:
                        return StringTable.GetString2(-231462177);
                    case 1036:
                        return StringTable.GetString2(-231462260);
                    case 1037:
                        return StringTable.GetString2(-231462434);
                    case 1038:
                        return StringTable.GetString2(-231462480);
                    case 1039:
                        return StringTable.GetString2(-231462499);
                    case 1040:
                        return StringTable.GetString2(-231462786);
                    case 1041:
                        return StringTable.GetString2(-231462817);
                    case 1042:
                        return StringTable.GetString2(-231462683);
                    case 1043:
                        return StringTable.GetString2(-231461938);
                    case 1044:
                        return StringTable.GetString2(-231463087);
                    case 1045:
                        return StringTable.GetString2(-231463118);
                    case 1046:
                        return StringTable.GetString2(-231463162);
                    case 1048:
                        return StringTable.GetString2(-231462964);
                    case 1049:
                        return StringTable.GetString2(-231462951);
                    case 1050:
                        return StringTable.GetString2(-231462106);
                    case 1051:
                        return StringTable.GetString2(-231463315);
                    case 1052:
                        return StringTable.GetString2(-231461401);
                    case 1053:
                        return StringTable.GetString2(-231463595);
                    case 1054:
                        return StringTable.GetString2(-231463426);
                    case 1055:
                        return StringTable.GetString2(-231463438);
                    case 1056:
                        return StringTable.GetString2(-231463516);
                    case 1057:
                        return StringTable.GetString2(-231462511);
                    case 1058:
                        return StringTable.GetString2(-231463457);
                    case 1059:
                        return StringTable.GetString2(-231461678);
                    case 1060:
                        return StringTable.GetString2(-231463302);
                    case 1061:
                        return StringTable.GetString2(-231462376);
                    case 1062:
                        return StringTable.GetString2(-231462689);
                    case 1063:
                        return StringTable.GetString2(-231462748);
                    case 1065:
                        return StringTable.GetString2(-231462158);
                    case 1066:
                        return StringTable.GetString2(-231463836);
                    case 1067:
                        return StringTable.GetString2(-231461883);
                    case 1068:
                        return StringTable.GetString2(-231461661);
                    case 1069:
                        return StringTable.GetString2(-231461691);
                    case 1071:
                        return StringTable.GetString2(-231462735);
                    case 1077:
                        return StringTable.GetString2(-231463816);
                    case 1078:
                        return StringTable.GetString2(-231461606);
                    case 1079:
                        return StringTable.GetString2(-231462590);
                    case 1080:
                        return StringTable.GetString2(-231462171);
                    case 1081:
                        return StringTable.GetString2(-231462485);
                    case 1086:
                        return StringTable.GetString2(-231462766);
                    case 1087:
                        return StringTable.GetString2(-231462863);
                    case 1088:
                        return StringTable.GetString2(-231462670);
                    case 1089:
                        return StringTable.GetString2(-231463564);
                    case 1091:
                        return StringTable.GetString2(-231463550);
                    case 1092:
                        return StringTable.GetString2(-231463651);
                    case 1094:
                        return StringTable.GetString2(-231462937);
                    case 1095:
                        return StringTable.GetString2(-231462415);
                    case 1097:
                        return StringTable.GetString2(-231463671);
                    case 1098:
                        return StringTable.GetString2(-231463446);
                    case 1099:
                        return StringTable.GetString2(-231462876);
                    case 1102:
                        return StringTable.GetString2(-231463041);
                    case 1103:
                        return StringTable.GetString2(-231463002);
                    case 1104:
                        return StringTable.GetString2(-231463100);
                    case 1110:
                        return StringTable.GetString2(-231462539);
                    case 1111:
                        return StringTable.GetString2(-231462881);
                    case 1114:
                        return StringTable.GetString2(-231463645);
                    case 1125:
                        return StringTable.GetString2(-231461908);
                    case 2049:
                        return StringTable.GetString2(-231461464);
                    case 2052:
                        return StringTable.GetString2(-231462048);
                    case 2055:
                        return StringTable.GetString2(-231462625);
                    case 2057:
                        return StringTable.GetString2(-231462313);
                    case 2058:
                        return StringTable.GetString2(-231463217);
                    case 2060:
                        return StringTable.GetString2(-231462236);
                    case 2064:
                        return StringTable.GetString2(-231462798);
                    case 2067:
                        return StringTable.GetString2(-231461894);
                    case 2068:
                        return StringTable.GetString2(-231463131);
                    case 2070:
                        return StringTable.GetString2(-231463142);
                    case 2074:
                        return StringTable.GetString2(-231463029);
                    case 2077:
                        return StringTable.GetString2(-231463615);
                    case 2092:
                        return StringTable.GetString2(-231461870);
                    case 2110:
                        return StringTable.GetString2(-231462754);
                    case 2115:
                        return StringTable.GetString2(-231463503);
                    // 3073 = 3 * 1024 + 1 closes this switch because the bound above is 3073.
                    case 3073:
                        return StringTable.GetString2(-231461420);
                }
            }
            else
            {
                // Values from 3074 upward are split at 5121 and 6156; the last switch takes 6157
                // to 8193.
                if (lcid <= 5121)
                {
                    switch (lcid)
                    {
                        case 3076:
                            return StringTable.GetString2(-231461736);
                        case 3079:
                            return StringTable.GetString2(-231462609);
                        case 3081:
                            return StringTable.GetString2(-231461925);
                        case 3082:
                            return StringTable.GetString2(-231463289);
                        case 3084:
                            return StringTable.GetString2(-231462216);
                        case 3098:
                            return StringTable.GetString2(-231462982);
                        case 4097:
                            return StringTable.GetString2(-231461480);
                        case 4100:
                            return StringTable.GetString2(-231462071);
                        case 4103:
                            return StringTable.GetString2(-231462645);
                        case 4105:
                            return StringTable.GetString2(-231461981);
                        case 4106:
                            return StringTable.GetString2(-231463193);
                        case 4108:
                            return StringTable.GetString2(-231462552);
                        case 5121:
                            return StringTable.GetString2(-231461428);
                    }
                }
                else
                {
                    if (lcid <= 6156)
                    {
                        switch (lcid)
                        {
                            case 5124:
                                return StringTable.GetString2(-231462036);
                            case 5127:
                                return StringTable.GetString2(-231462601);
                            case 5129:
                                return StringTable.GetString2(-231462297);
                            case 5130:
                                return StringTable.GetString2(-231463369);
                            case 5132:
                                return StringTable.GetString2(-231462272);
                            case 6145:
                                return StringTable.GetString2(-231461780);
                            case 6153:
                                return StringTable.GetString2(-231462005);
                            case 6154:
                                return StringTable.GetString2(-231463209);
                            case 6156:
                                return StringTable.GetString2(-231462252);
                        }
                    }
                    else
                    {
                        switch (lcid)
                        {
                            case 7169:
                                return StringTable.GetString2(-231461808);
                            case 7177:
                                return StringTable.GetString2(-231462321);
                            case 7178:
                                return StringTable.GetString2(-231463413);
                            case 8193:
                                return StringTable.GetString2(-231461792);
                        }
                    }
                }
            }
        }
        // Every value that matched no case reaches this line, whichever switch it was routed to.
        return null;
    }
    /// <summary>
    /// Gives one identifier per listed CountryCode. Range tests on the enum's underlying integer
    /// are followed by switches. As in CultureNameFromLcid, a case is reachable only inside the
    /// bounds of its branch, so a new CountryCode case must go in the switch whose range holds its
    /// numeric value. Two countries can share a result: CountryCode.USA and CountryCode.LatinAmeric
    /// both give 1033. Because CountryFromLcid(1033) returns CountryCode.USA, LatinAmeric does not
    /// survive a round trip.
    /// </summary>
    public static short LcidFromCountry(CountryCode country)
    {
        if ((int)country <= 213)
        {
            // Enum values at or below 55. The higher branches split at 66, 213, 351 and 358.
            if ((int)country <= 55)
            {
                switch (country)
                {
                    case CountryCode.USA:
                        return 1033;
                    case CountryCode.Canada:
                        return 4105;
                    // Same result as CountryCode.USA, so the returned value alone cannot tell
                    // these two countries apart.
                    case CountryCode.LatinAmeric:
                        return 1033;
                    case CountryCode.Russia:
                        return 1049;
                    case CountryCode.Egypt:
                        return 3073;
                    case CountryCode.Greece:
                        return 1032;
                    case CountryCode.Netherlands:
                        return 1043;
                    case CountryCode.Belgium:
                        return 2067;
                    case CountryCode.France:
                        return 1036;
                    case CountryCode.Spain:
                        return 3082;
                    case CountryCode.Hungary:
                        return 1038;
                    case CountryCode.Italy:
                        return 1040;
                    case CountryCode.Germany:
                        return 1031;
                    case CountryCode.Switzerland:
                        return 2055;
                    case CountryCode.Austria:
                        return 3079;
                    case CountryCode.UnitedKingdom:
                        return 2057;
                    case CountryCode.Denmark:
                        return 1030;
                    case CountryCode.Sweden:
                        return 1053;
                    case CountryCode.Norway:
                        return 1044;
                    case CountryCode.Poland:
                        return 1045;
                    case CountryCode.Mexico:
                        return 2058;
                    case CountryCode.Brazil:
                        return 1046;
                }
            }
            else
            {
                if ((int)country <= 66)
                {
                    switch (country)
                    {
                        case CountryCode.Australia:
                            return 3081;
                        case CountryCode.NewZealand:
                            return 5129;
                        case CountryCode.Thailand:
                            return 1054;
                    }
                }
                else
                {
                    switch (country)
                    {
                        case CountryCode.Japan:
                            return 1041;
                        case CountryCode.SouthKorea:
                            return 1042;
                        case CountryCode.VietNam:
                            return 1066;
                        case CountryCode.China:
                            return 2052;
                        case CountryCode.Turkey:
                            return 1055;
                        case CountryCode.India:
                            return 16393;
                        case CountryCode.Algeria:
                            return 5121;
                    }
                }
            }
        }
        else
        {
            // Above 213, the ranges are 214 to 351, 352 to 358, and above 358 in the last switch.
            if ((int)country <= 358)
            {
                if ((int)country <= 351)
                {
                    switch (country)
                    {
                        case CountryCode.Morocco:
                            return 6145;
                        case CountryCode.Libya:
                            return 4097;
                        case CountryCode.Portugal:
                            return 2070;
                    }
                }
                else
                {
                    switch (country)
                    {
                        case CountryCode.Iceland:
                            return 1039;
                        case CountryCode.Finland:
                            return 1035;
                    }
                }
            }
            else
            {
                switch (country)
                {
                    case CountryCode.Czech:
                        return 1029;
                    case CountryCode.Taiwan:
                        return 1028;
                    case CountryCode.Lebanon:
                        return 12289;
                    case CountryCode.Jordan:
                        return 11265;
                    case CountryCode.Syria:
                        return 10241;
                    case CountryCode.Iraq:
                        return 2049;
                    case CountryCode.Kuwait:
                        return 13313;
                    case CountryCode.Saudi:
                        return 1025;
                    case CountryCode.UnitedArabEmirates:
                        return 14337;
                    case CountryCode.Israel:
                        return 1037;
                    case CountryCode.Qatar:
                        return 16385;
                    case CountryCode.Iran:
                        return 1065;
                }
            }
        }
        // Any country not listed gives 0, the same value that NormalizeLcid and
        // LcidFromCultureParts return when they find nothing.
        return 0;
    }
    /// <summary>
    /// Reverses LcidFromCountry. Each identifier LcidFromCountry returns maps back to its own
    /// country, apart from LatinAmeric's 1033, which goes to USA. For several countries the value
    /// below 256 with the same low byte is accepted too: both 25 and 1049 give CountryCode.Russia.
    /// Matching is exact, not by low byte. 2073 gives CountryCode.Default, but NormalizeLcid(2073)
    /// is 2073 &amp; 2047 = 25, which this method maps to Russia.
    /// </summary>
    public static CountryCode CountryFromLcid(short lcid)
    {
        short code = lcid;
        switch (code)
        {
            case 1033:
                return CountryCode.USA;
            case 4105:
                return CountryCode.Canada;
            case 25:
            case 1049:
                return CountryCode.Russia;
            case 3073:
                return CountryCode.Egypt;
            // 8 is accepted alongside 1032, but not every low-byte value has such a case: 9 is
            // absent, so CountryFromLcid(9) is CountryCode.Default.
            case 8:
            case 1032:
                return CountryCode.Greece;
            case 19:
            case 1043:
                return CountryCode.Netherlands;
            case 2067:
                return CountryCode.Belgium;
            case 12:
            case 1036:
                return CountryCode.France;
            case 10:
            case 3082:
                return CountryCode.Spain;
            case 14:
            case 1038:
                return CountryCode.Hungary;
            case 16:
            case 1040:
                return CountryCode.Italy;
            case 7:
            case 1031:
                return CountryCode.Germany;
            case 2055:
                return CountryCode.Switzerland;
            case 3079:
                return CountryCode.Austria;
            case 2057:
                return CountryCode.UnitedKingdom;
            case 1030:
                return CountryCode.Denmark;
            case 1053:
                return CountryCode.Sweden;
            case 1044:
                return CountryCode.Norway;
            case 1045:
                return CountryCode.Poland;
            case 2058:
                return CountryCode.Mexico;
            case 1046:
                return CountryCode.Brazil;
            case 3081:
                return CountryCode.Australia;
            case 5129:
                return CountryCode.NewZealand;
            case 1054:
                return CountryCode.Thailand;
            case 17:
            case 1041:
                return CountryCode.Japan;
            case 18:
            case 1042:
                return CountryCode.SouthKorea;
            case 42:
            case 1066:
                return CountryCode.VietNam;
            case 2052:
                return CountryCode.China;
            case 31:
            case 1055:
                return CountryCode.Turkey;
            case 16393:
                return CountryCode.India;
            case 5121:
                return CountryCode.Algeria;
            case 6145:
                return CountryCode.Morocco;
            case 4097:
                return CountryCode.Libya;
            case 22:
            case 2070:
                return CountryCode.Portugal;
            case 15:
            case 1039:
                return CountryCode.Iceland;
            case 11:
            case 1035:
                return CountryCode.Finland;
            case 5:
            case 1029:
                return CountryCode.Czech;
            case 1028:
                return CountryCode.Taiwan;
            case 12289:
                return CountryCode.Lebanon;
            case 11265:
                return CountryCode.Jordan;
            case 10241:
                return CountryCode.Syria;
            case 2049:
                return CountryCode.Iraq;
            case 13313:
                return CountryCode.Kuwait;
            case 1025:
                return CountryCode.Saudi;
            case 14337:
                return CountryCode.UnitedArabEmirates;
            case 1037:
                return CountryCode.Israel;
            case 16385:
                return CountryCode.Qatar;
            case 1065:
                return CountryCode.Iran;
            // Anything else, including 0, negative values and region values not listed such as
            // 2073, comes back as CountryCode.Default.
            default:
                return CountryCode.Default;
        }
    }
    /// <summary>
    /// Builds a CultureInfo with user overrides enabled, which is what the second constructor
    /// argument sets. The mask 65535 turns a short that went negative back into its unsigned 16-bit
    /// value before the int constructor sees it; (short)-32768 becomes 32768. The CultureInfo
    /// constructor throws when the runtime has no culture for the identifier, and nothing here
    /// catches that exception.
    /// </summary>
    public static CultureInfo GetCultureInfo(short lcid)
    {
        return new CultureInfo(lcid & 65535, true);
    }
    /// <summary>
    /// Splits a dashed culture name at its first two '-' characters and forwards the parts to
    /// LcidFromCultureParts. In a three-part name the middle part is passed as script and the last
    /// as region, so the argument order of the call differs from the order in the text. Examples:
    /// "aa" gives language only. "aa-BB" gives language "aa" and region "BB". "aa-bbbb-CC" has
    /// firstDash 2 and secondDash 7, giving language "aa", script Substring(3, 4) = "bbbb" and
    /// region "CC".
    /// </summary>
    public static short LcidFromCultureName(string name)
    {
        // name must not be null, because IndexOf is called on it directly. Only '-' separates
        // parts, and a leading dash gives an empty language, as in "-BB".
        int firstDash = name.IndexOf('-', 0);
        if (firstDash < 0)
        {
            // With no dash the whole string is the language. Region is null, so
            // LcidFromCultureParts goes straight to its language stage.
            return LocaleMap.LcidFromCultureParts(name, null, null);
        }
        // The search starts just after the first dash so that the same character is not found
        // twice.
        int secondDash = name.IndexOf('-', firstDash + 1);
        if (secondDash < 0)
        {
            // With two parts, the text after the dash becomes the region. "aa-" passes an empty
            // region, which LcidFromCultureParts treats like null.
            return LocaleMap.LcidFromCultureParts(name.Substring(0, firstDash), name.Substring(firstDash + 1), null);
        }
        // Three or more parts: region takes everything after the second dash, so any further
        // dashes stay inside the region string. The script length is secondDash - firstDash - 1,
        // which is 0 for "aa--CC".
        return LocaleMap.LcidFromCultureParts(name.Substring(0, firstDash), name.Substring(secondDash + 1), name.Substring(firstDash + 1, secondDash - firstDash - 1));
    }
    /// <summary>
    /// Resolves an identifier in two stages. A non-empty region is upper-cased and compared against
    /// a long chain of StringTable keys. A hit returns a fixed value, and most region branches
    /// ignore language and script. A few branches pick between values by language or script. In
    /// each language-dependent branch the value chosen for the matched language has the low byte
    /// the language stage would give that language (2060 &amp; 255 = 12, the language-stage result
    /// for key -231462189). Without a region hit, language alone decides; 0 means nothing matched.
    /// </summary>
    public static short LcidFromCultureParts(string language, string region, string script)
    {
        // An empty region is treated like null, so "aa-" and "aa" resolve the same way.
        if (region != null && !region.Equals(string.Empty))
        {
            // Upper-casing once here means every Equals below compares against upper-cased text.
            // Equals is exact, so a key holding lower-case letters could never match.
            region = region.ToUpper();
            // Region checks run top to bottom and the first hit returns. If two keys held the same
            // text, only the earlier branch could ever be reached.
            if (region.Equals(StringTable.GetString2(-231463823)))
            {
                return 14337;
            }
            if (region.Equals(StringTable.GetString2(-231463862)))
            {
                return 1052;
            }
            if (region.Equals(StringTable.GetString2(-231463869)))
            {
                return 1067;
            }
            if (region.Equals(StringTable.GetString2(-231463852)))
            {
                return 11274;
            }
            if (region.Equals(StringTable.GetString2(-231463891)))
            {
                return 3079;
            }
            if (region.Equals(StringTable.GetString2(-231463898)))
            {
                return 3081;
            }
            // Script is lower-cased and compared with key -231463888: a match gives 2092; anything
            // else gives 1068, including a null script, as in every two-part name. Both values
            // have low byte 44, so SamePrimaryLanguage treats them as one language. The same
            // script key decides two later regions in the same way.
            if (region.Equals(StringTable.GetString2(-231463873)))
            {
                if (script != null && script.ToLower().Equals(StringTable.GetString2(-231463888)))
                {
                    return 2092;
                }
                return 1068;
            }
            // If language lower-cases to the key the language stage maps to 12, the result is 2060
            // (2048 + 12); otherwise it is 2067. That key is also the one CultureNameFromLcid
            // returns for 12, and later regions use it to choose 3084, 4108 and 5132, which all
            // have low byte 12.
            if (region.Equals(StringTable.GetString2(-231463925)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231462189)))
                {
                    return 2060;
                }
                return 2067;
            }
            if (region.Equals(StringTable.GetString2(-231463908)))
            {
                return 1026;
            }
            if (region.Equals(StringTable.GetString2(-231463915)))
            {
                return 15361;
            }
            if (region.Equals(StringTable.GetString2(-231463698)))
            {
                return 2110;
            }
            if (region.Equals(StringTable.GetString2(-231463705)))
            {
                return 16394;
            }
            if (region.Equals(StringTable.GetString2(-231463688)))
            {
                return 1046;
            }
            if (region.Equals(StringTable.GetString2(-231463695)))
            {
                return 1059;
            }
            if (region.Equals(StringTable.GetString2(-231463734)))
            {
                return 10249;
            }
            // 3084 = 3072 + 12 for the language mapped to 12; any other language, or none, gives
            // 4105, the value LcidFromCountry returns for CountryCode.Canada.
            if (region.Equals(StringTable.GetString2(-231463741)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231462189)))
                {
                    return 3084;
                }
                return 4105;
            }
            if (region.Equals(StringTable.GetString2(-231463724)))
            {
                return 9225;
            }
            // A three-way choice: 4108 or 2064 for the two listed languages, and 2055 for any
            // other or null language. 2064 & 255 = 16 is the language-stage result for its key.
            // language is overwritten with its lower-cased form, which has no later effect because
            // every path through this branch returns.
            if (region.Equals(StringTable.GetString2(-231463763)))
            {
                if (language != null)
                {
                    language = language.ToLower();
                    if (language.Equals(StringTable.GetString2(-231462189)))
                    {
                        return 4108;
                    }
                    if (language.Equals(StringTable.GetString2(-231462811)))
                    {
                        return 2064;
                    }
                }
                return 2055;
            }
            // Returns 4, a value with no sublanguage bits, whatever the language. IsCjkLcid and
            // CultureNameFromLcid both accept 4.
            if (region.Equals(StringTable.GetString2(-231463770)))
            {
                return 4;
            }
            // 31748 = 31 * 1024 + 4 shares low byte 4 with the previous branch, so
            // SamePrimaryLanguage(4, 31748) is true.
            if (region.Equals(StringTable.GetString2(-231463752)))
            {
                return 31748;
            }
            if (region.Equals(StringTable.GetString2(-231463758)))
            {
                return 13322;
            }
            if (region.Equals(StringTable.GetString2(-231463797)))
            {
                return 2052;
            }
            if (region.Equals(StringTable.GetString2(-231463780)))
            {
                return 9226;
            }
            if (region.Equals(StringTable.GetString2(-231463787)))
            {
                return 5130;
            }
            if (region.Equals(StringTable.GetString2(-231464082)))
            {
                return 1029;
            }
            if (region.Equals(StringTable.GetString2(-231464089)))
            {
                return 1031;
            }
            if (region.Equals(StringTable.GetString2(-231464072)))
            {
                return 1030;
            }
            if (region.Equals(StringTable.GetString2(-231464079)))
            {
                return 7178;
            }
            if (region.Equals(StringTable.GetString2(-231464118)))
            {
                return 5121;
            }
            if (region.Equals(StringTable.GetString2(-231464125)))
            {
                return 12298;
            }
            if (region.Equals(StringTable.GetString2(-231464108)))
            {
                return 1061;
            }
            if (region.Equals(StringTable.GetString2(-231464147)))
            {
                return 3073;
            }
            // This branch also requires a non-empty language before lower-casing it. An empty or
            // unmatched language gives 3082, which is LcidFromCountry(CountryCode.Spain). 1027,
            // 1069 and 1110 have low bytes 3, 45 and 86, the language-stage results for the same
            // three keys.
            if (region.Equals(StringTable.GetString2(-231450825)))
            {
                if (language != null && !language.Equals(string.Empty))
                {
                    language = language.ToLower();
                    if (language.Equals(StringTable.GetString2(-231461709)))
                    {
                        return 1027;
                    }
                    if (language.Equals(StringTable.GetString2(-231461684)))
                    {
                        return 1069;
                    }
                    if (language.Equals(StringTable.GetString2(-231462532)))
                    {
                        return 1110;
                    }
                }
                return 3082;
            }
            // 2077 = 2048 + 29 for the language the language stage maps to 29; any other language
            // gives 1035.
            if (region.Equals(StringTable.GetString2(-231464154)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231463608)))
                {
                    return 2077;
                }
                return 1035;
            }
            if (region.Equals(StringTable.GetString2(-231464129)))
            {
                return 1080;
            }
            if (region.Equals(StringTable.GetString2(-231464144)))
            {
                return 1036;
            }
            if (region.Equals(StringTable.GetString2(-231464183)))
            {
                return 2057;
            }
            if (region.Equals(StringTable.GetString2(-231464190)))
            {
                return 1079;
            }
            if (region.Equals(StringTable.GetString2(-231464165)))
            {
                return 1032;
            }
            if (region.Equals(StringTable.GetString2(-231463956)))
            {
                return 4106;
            }
            if (region.Equals(StringTable.GetString2(-231463963)))
            {
                return 3076;
            }
            if (region.Equals(StringTable.GetString2(-231463938)))
            {
                return 18442;
            }
            if (region.Equals(StringTable.GetString2(-231463945)))
            {
                return 1050;
            }
            if (region.Equals(StringTable.GetString2(-231463992)))
            {
                return 1038;
            }
            if (region.Equals(StringTable.GetString2(-231419230)))
            {
                return 1057;
            }
            if (region.Equals(StringTable.GetString2(-231463999)))
            {
                return 6153;
            }
            if (region.Equals(StringTable.GetString2(-231463974)))
            {
                return 1037;
            }
            // The widest language-dependent region. Nine language keys each select a value between
            // 1081 and 1111 whose low byte is that language's language-stage result (1095 & 255 =
            // 71, 1081 & 255 = 57). Everything else, including a null or empty language, gives
            // 16393.
            if (region.Equals(StringTable.GetString2(-231453533)))
            {
                if (language != null && !language.Equals(string.Empty))
                {
                    language = language.ToLower();
                    if (language.Equals(StringTable.GetString2(-231462408)))
                    {
                        return 1095;
                    }
                    if (language.Equals(StringTable.GetString2(-231462446)))
                    {
                        return 1081;
                    }
                    if (language.Equals(StringTable.GetString2(-231462829)))
                    {
                        return 1099;
                    }
                    if (language.Equals(StringTable.GetString2(-231462907)))
                    {
                        return 1111;
                    }
                    if (language.Equals(StringTable.GetString2(-231463066)))
                    {
                        return 1102;
                    }
                    if (language.Equals(StringTable.GetString2(-231462930)))
                    {
                        return 1094;
                    }
                    if (language.Equals(StringTable.GetString2(-231462995)))
                    {
                        return 1103;
                    }
                    if (language.Equals(StringTable.GetString2(-231463632)))
                    {
                        return 1097;
                    }
                    if (language.Equals(StringTable.GetString2(-231463663)))
                    {
                        return 1098;
                    }
                }
                // 16393 is also what LcidFromCountry gives for CountryCode.India, and
                // CountryFromLcid maps it back to India.
                return 16393;
            }
            if (region.Equals(StringTable.GetString2(-231463981)))
            {
                return 2049;
            }
            if (region.Equals(StringTable.GetString2(-231464028)))
            {
                return 1065;
            }
            if (region.Equals(StringTable.GetString2(-231464003)))
            {
                return 1039;
            }
            if (region.Equals(StringTable.GetString2(-231464010)))
            {
                return 1040;
            }
            if (region.Equals(StringTable.GetString2(-231464049)))
            {
                return 8201;
            }
            if (region.Equals(StringTable.GetString2(-231464064)))
            {
                return 11265;
            }
            if (region.Equals(StringTable.GetString2(-231464039)))
            {
                return 1041;
            }
            if (region.Equals(StringTable.GetString2(-231464046)))
            {
                return 1089;
            }
            if (region.Equals(StringTable.GetString2(-231464341)))
            {
                return 1088;
            }
            if (region.Equals(StringTable.GetString2(-231464324)))
            {
                return 1042;
            }
            if (region.Equals(StringTable.GetString2(-231464331)))
            {
                return 13313;
            }
            if (region.Equals(StringTable.GetString2(-231464370)))
            {
                return 1087;
            }
            if (region.Equals(StringTable.GetString2(-231464377)))
            {
                return 12289;
            }
            if (region.Equals(StringTable.GetString2(-231464360)))
            {
                return 5127;
            }
            if (region.Equals(StringTable.GetString2(-231464367)))
            {
                return 1063;
            }
            // 5132 = 5120 + 12 for the language mapped to 12; otherwise 4103.
            if (region.Equals(StringTable.GetString2(-231464406)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231462189)))
                {
                    return 5132;
                }
                return 4103;
            }
            if (region.Equals(StringTable.GetString2(-231464413)))
            {
                return 1062;
            }
            if (region.Equals(StringTable.GetString2(-231464396)))
            {
                return 4097;
            }
            if (region.Equals(StringTable.GetString2(-231464435)))
            {
                return 6145;
            }
            if (region.Equals(StringTable.GetString2(-231464442)))
            {
                return 6156;
            }
            if (region.Equals(StringTable.GetString2(-231464417)))
            {
                return 1071;
            }
            if (region.Equals(StringTable.GetString2(-231464432)))
            {
                return 1104;
            }
            if (region.Equals(StringTable.GetString2(-231464215)))
            {
                return 5124;
            }
            if (region.Equals(StringTable.GetString2(-231464222)))
            {
                return 1125;
            }
            if (region.Equals(StringTable.GetString2(-231464197)))
            {
                return 2058;
            }
            if (region.Equals(StringTable.GetString2(-231464244)))
            {
                return 1086;
            }
            if (region.Equals(StringTable.GetString2(-231464251)))
            {
                return 19466;
            }
            if (region.Equals(StringTable.GetString2(-231464226)))
            {
                return 1043;
            }
            // The language key here is the one the language stage maps to 2068, so both stages
            // agree for that language. Any other language gives 1044, which the language stage
            // also returns for a different key (-231464557).
            if (region.Equals(StringTable.GetString2(-231464233)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231464280)))
                {
                    return 2068;
                }
                return 1044;
            }
            if (region.Equals(StringTable.GetString2(-231464287)))
            {
                return 5129;
            }
            if (region.Equals(StringTable.GetString2(-231464262)))
            {
                return 8193;
            }
            if (region.Equals(StringTable.GetString2(-231464269)))
            {
                return 6154;
            }
            if (region.Equals(StringTable.GetString2(-231464316)))
            {
                return 10250;
            }
            if (region.Equals(StringTable.GetString2(-231464291)))
            {
                return 13321;
            }
            if (region.Equals(StringTable.GetString2(-231464298)))
            {
                return 1056;
            }
            if (region.Equals(StringTable.GetString2(-231464593)))
            {
                return 1045;
            }
            if (region.Equals(StringTable.GetString2(-231464608)))
            {
                return 20490;
            }
            if (region.Equals(StringTable.GetString2(-231453487)))
            {
                return 2070;
            }
            if (region.Equals(StringTable.GetString2(-231464583)))
            {
                return 15370;
            }
            if (region.Equals(StringTable.GetString2(-231464590)))
            {
                return 16385;
            }
            if (region.Equals(StringTable.GetString2(-231464629)))
            {
                return 1048;
            }
            // 1092 & 255 = 68 is the language-stage result for its key; other languages get 1049,
            // the value LcidFromCountry gives for CountryCode.Russia.
            if (region.Equals(StringTable.GetString2(-231464612)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231473081)))
                {
                    return 1092;
                }
                return 1049;
            }
            if (region.Equals(StringTable.GetString2(-231464619)))
            {
                return 1025;
            }
            if (region.Equals(StringTable.GetString2(-231464658)))
            {
                return 1053;
            }
            // A match on the key the language stage maps to 9 gives 18441 (18 * 1024 + 9), which
            // IsEnglishLcid lists. Any other language gives 4100, which has low byte 4 and is
            // listed by IsCjkLcid.
            if (region.Equals(StringTable.GetString2(-231464665)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231461950)))
                {
                    return 18441;
                }
                return 4100;
            }
            if (region.Equals(StringTable.GetString2(-231464648)))
            {
                return 1060;
            }
            if (region.Equals(StringTable.GetString2(-231464655)))
            {
                return 1051;
            }
            // Script picks between 3098 and 2074, both with low byte 26. The language stage also
            // returns 3098 for one key (-231464860).
            if (region.Equals(StringTable.GetString2(-231464694)))
            {
                if (script != null && script.ToLower().Equals(StringTable.GetString2(-231463888)))
                {
                    return 3098;
                }
                return 2074;
            }
            if (region.Equals(StringTable.GetString2(-231464701)))
            {
                return 17418;
            }
            // 10241 = 10 * 1024 + 1 for the language the language stage maps to 1; otherwise 1114.
            if (region.Equals(StringTable.GetString2(-231464684)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231461381)))
                {
                    return 10241;
                }
                return 1114;
            }
            if (region.Equals(StringTable.GetString2(-231464467)))
            {
                return 1054;
            }
            if (region.Equals(StringTable.GetString2(-231464474)))
            {
                return 7169;
            }
            if (region.Equals(StringTable.GetString2(-231464449)))
            {
                return 1055;
            }
            if (region.Equals(StringTable.GetString2(-231464464)))
            {
                return 11273;
            }
            if (region.Equals(StringTable.GetString2(-231464503)))
            {
                return 1028;
            }
            if (region.Equals(StringTable.GetString2(-231464510)))
            {
                return 1058;
            }
            if (region.Equals(StringTable.GetString2(-231464485)))
            {
                // Language is ignored here. 1033 is also LcidFromCountry(CountryCode.USA) and is
                // listed by IsEnglishLcid.
                return 1033;
            }
            if (region.Equals(StringTable.GetString2(-231464532)))
            {
                return 14346;
            }
            // The same script key as before picks 2115 or 1091, both with low byte 67.
            if (region.Equals(StringTable.GetString2(-231464539)))
            {
                if (script != null && script.ToLower().Equals(StringTable.GetString2(-231463888)))
                {
                    return 2115;
                }
                return 1091;
            }
            if (region.Equals(StringTable.GetString2(-231464514)))
            {
                return 8202;
            }
            if (region.Equals(StringTable.GetString2(-231464521)))
            {
                return 1066;
            }
            if (region.Equals(StringTable.GetString2(-231464568)))
            {
                return 9217;
            }
            // 1078 & 255 = 54 matches the language-stage result for its key; other languages give
            // 7177, which IsEnglishLcid lists.
            if (region.Equals(StringTable.GetString2(-231464575)))
            {
                if (language != null && language.ToLower().Equals(StringTable.GetString2(-231461631)))
                {
                    return 1078;
                }
                return 7177;
            }
            // Last region check. A region that matches none of these keys does not stop the
            // lookup; control drops through to the language stage.
            if (region.Equals(StringTable.GetString2(-231464550)))
            {
                return 12297;
            }
        }
        // Reached when region is null, empty or unmatched. A null or empty language goes straight
        // to the final 0.
        if (language != null && !language.Equals(string.Empty))
        {
            // Lower-casing makes language matching case-insensitive, mirroring the upper-casing of
            // region. Many keys here are the ones CultureNameFromLcid returns for the same value.
            // For example, LcidFromCultureParts(CultureNameFromLcid(54), null, null) is 54
            // whenever that text is lower-case.
            language = language.ToLower();
            if (language.Equals(StringTable.GetString2(-231461631)))
            {
                return 54;
            }
            if (language.Equals(StringTable.GetString2(-231461381)))
            {
                return 1;
            }
            if (language.Equals(StringTable.GetString2(-231461863)))
            {
                return 44;
            }
            if (language.Equals(StringTable.GetString2(-231461671)))
            {
                return 35;
            }
            if (language.Equals(StringTable.GetString2(-231461722)))
            {
                return 2;
            }
            if (language.Equals(StringTable.GetString2(-231461709)))
            {
                return 3;
            }
            if (language.Equals(StringTable.GetString2(-231462086)))
            {
                return 5;
            }
            if (language.Equals(StringTable.GetString2(-231462137)))
            {
                return 6;
            }
            if (language.Equals(StringTable.GetString2(-231462570)))
            {
                return 7;
            }
            if (language.Equals(StringTable.GetString2(-231431537)))
            {
                return 101;
            }
            if (language.Equals(StringTable.GetString2(-231462637)))
            {
                return 8;
            }
            if (language.Equals(StringTable.GetString2(-231461950)))
            {
                return 9;
            }
            if (language.Equals(StringTable.GetString2(-231463346)))
            {
                return 10;
            }
            if (language.Equals(StringTable.GetString2(-231462393)))
            {
                return 37;
            }
            if (language.Equals(StringTable.GetString2(-231461684)))
            {
                return 45;
            }
            if (language.Equals(StringTable.GetString2(-231462164)))
            {
                return 56;
            }
            if (language.Equals(StringTable.GetString2(-231462151)))
            {
                return 41;
            }
            if (language.Equals(StringTable.GetString2(-231462202)))
            {
                return 11;
            }
            if (language.Equals(StringTable.GetString2(-231462189)))
            {
                return 12;
            }
            if (language.Equals(StringTable.GetString2(-231462532)))
            {
                return 86;
            }
            if (language.Equals(StringTable.GetString2(-231462408)))
            {
                return 71;
            }
            if (language.Equals(StringTable.GetString2(-231462459)))
            {
                return 13;
            }
            if (language.Equals(StringTable.GetString2(-231462446)))
            {
                return 57;
            }
            if (language.Equals(StringTable.GetString2(-231472253)))
            {
                return 26;
            }
            if (language.Equals(StringTable.GetString2(-231462465)))
            {
                return 14;
            }
            if (language.Equals(StringTable.GetString2(-231461876)))
            {
                return 43;
            }
            if (language.Equals(StringTable.GetString2(-231419561)))
            {
                return 33;
            }
            if (language.Equals(StringTable.GetString2(-231462524)))
            {
                return 15;
            }
            if (language.Equals(StringTable.GetString2(-231462811)))
            {
                return 16;
            }
            if (language.Equals(StringTable.GetString2(-231462842)))
            {
                return 17;
            }
            if (language.Equals(StringTable.GetString2(-231462583)))
            {
                return 55;
            }
            if (language.Equals(StringTable.GetString2(-231462856)))
            {
                return 63;
            }
            if (language.Equals(StringTable.GetString2(-231462829)))
            {
                return 75;
            }
            if (language.Equals(StringTable.GetString2(-231462676)))
            {
                return 18;
            }
            if (language.Equals(StringTable.GetString2(-231462907)))
            {
                return 87;
            }
            if (language.Equals(StringTable.GetString2(-231462663)))
            {
                return 64;
            }
            if (language.Equals(StringTable.GetString2(-231462714)))
            {
                return 38;
            }
            if (language.Equals(StringTable.GetString2(-231462701)))
            {
                return 39;
            }
            if (language.Equals(StringTable.GetString2(-231462728)))
            {
                return 47;
            }
            if (language.Equals(StringTable.GetString2(-231462779)))
            {
                return 62;
            }
            if (language.Equals(StringTable.GetString2(-231463066)))
            {
                return 78;
            }
            if (language.Equals(StringTable.GetString2(-231463053)))
            {
                return 80;
            }
            if (language.Equals(StringTable.GetString2(-231463080)))
            {
                return 20;
            }
            // Not a value below 256: this key gives 1044, the same value one region branch returns
            // for languages it does not single out.
            if (language.Equals(StringTable.GetString2(-231464557)))
            {
                return 1044;
            }
            if (language.Equals(StringTable.GetString2(-231461919)))
            {
                return 19;
            }
            // 2068 agrees with the choice the region stage makes for the same key.
            if (language.Equals(StringTable.GetString2(-231464280)))
            {
                return 2068;
            }
            if (language.Equals(StringTable.GetString2(-231462930)))
            {
                return 70;
            }
            if (language.Equals(StringTable.GetString2(-231463111)))
            {
                return 21;
            }
            if (language.Equals(StringTable.GetString2(-231470051)))
            {
                return 22;
            }
            if (language.Equals(StringTable.GetString2(-231462917)))
            {
                return 24;
            }
            if (language.Equals(StringTable.GetString2(-231462976)))
            {
                return 25;
            }
            if (language.Equals(StringTable.GetString2(-231462995)))
            {
                return 79;
            }
            if (language.Equals(StringTable.GetString2(-231463020)))
            {
                return 27;
            }
            if (language.Equals(StringTable.GetString2(-231463327)))
            {
                return 36;
            }
            if (language.Equals(StringTable.GetString2(-231461394)))
            {
                return 28;
            }
            // Another result above 256: 3098, which the region stage also returns when the script
            // key matches.
            if (language.Equals(StringTable.GetString2(-231464860)))
            {
                return 3098;
            }
            if (language.Equals(StringTable.GetString2(-231463608)))
            {
                return 29;
            }
            if (language.Equals(StringTable.GetString2(-231463581)))
            {
                return 65;
            }
            if (language.Equals(StringTable.GetString2(-231463639)))
            {
                return 90;
            }
            if (language.Equals(StringTable.GetString2(-231463632)))
            {
                return 73;
            }
            if (language.Equals(StringTable.GetString2(-231463663)))
            {
                return 74;
            }
            if (language.Equals(StringTable.GetString2(-231472749)))
            {
                return 30;
            }
            if (language.Equals(StringTable.GetString2(-231469585)))
            {
                return 31;
            }
            if (language.Equals(StringTable.GetString2(-231473081)))
            {
                return 68;
            }
            if (language.Equals(StringTable.GetString2(-231463482)))
            {
                return 34;
            }
            if (language.Equals(StringTable.GetString2(-231463469)))
            {
                return 32;
            }
            if (language.Equals(StringTable.GetString2(-231463496)))
            {
                return 67;
            }
            if (language.Equals(StringTable.GetString2(-231463533)))
            {
                return 42;
            }
            // Gives 2052, which CultureNameFromLcid and IsCjkLcid list and CountryFromLcid maps to
            // CountryCode.China.
            if (language.Equals(StringTable.GetString2(-231464835)))
            {
                return 2052;
            }
            // Last language check. CultureNameFromLcid names 1077 with this same key, so this
            // entry also round-trips.
            if (language.Equals(StringTable.GetString2(-231463816)))
            {
                return 1077;
            }
        }
        // Neither stage matched. CultureNameFromLcid(0) is null, so NormalizeLcid leaves this
        // result at 0 too.
        return 0;
    }
}
