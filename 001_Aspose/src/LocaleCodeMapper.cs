/*
 * Maps between integer locale codes, strings from StringTable, a CountryCode enum and
 * hyphen-separated culture names. GetCultureName is the central lookup. NormalizeLcid and
 * FindLcidMaskLevel call it repeatedly while clearing high bits from a code, and a non-null result
 * is what counts as a known code. CultureNameToLcid splits a name at its first two dashes and
 * passes the pieces to ResolveCultureLcid. That method tries region rules first and then falls
 * back to a switch on the first two letters of the language. The remaining predicates and the
 * country conversions are fixed switch tables that share no state, so the methods can be called in
 * any order.
 */
using System;

/// <summary>
/// Holds only static switch lookups and has no fields, so nothing is cached or changed between
/// calls. A result depends only on the arguments and on what StringTable.xjd and StringHelper.bfha
/// return.
/// </summary>
internal sealed class LocaleCodeMapper
{
    /// <summary>
    /// Returns true only for the sixteen codes listed below, and membership is exact: a code that
    /// merely shares its low byte with a listed one returns false. Every listed value except 1055
    /// has low byte 9, for example 2057 &amp; 255 = 9, while 1055 &amp; 255 = 31.
    /// </summary>
    public static bool IsLatinScriptLcid(int lcid)
    {
        switch (lcid)
        {
            case 9:
            case 1033:
            case 1055:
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
            default:
                return false;
        }
    }

    /// <summary>
    /// Accepts exactly eleven codes, each with low byte 4, 17 or 18: 1028 &amp; 255 = 4, 1041 &amp;
    /// 255 = 17, 1042 &amp; 255 = 18 and 31748 &amp; 255 = 4. A listed code with extra high bits,
    /// such as 1028 + 65536, falls to the default and returns false, so callers that want looser
    /// matching must normalize first.
    /// </summary>
    public static bool IsEastAsianLcid(int lcid)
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
            case 31748:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Uses the same eleven cases as IsEastAsianLcid, so it returns AutoNumberScheme.VERTICAL
    /// exactly when that predicate returns true and HORIZONTAL otherwise, including for 0 and
    /// negative codes. Keep the two case lists identical when adding codes, or the predicate and
    /// the scheme will disagree.
    /// </summary>
    internal static AutoNumberScheme GetEastAsianFlag(int lcid)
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
            case 31748:
                return AutoNumberScheme.VERTICAL;
            default:
                return AutoNumberScheme.HORIZONTAL;
        }
    }

    /// <summary>
    /// Compares only the low 8 bits of both codes and ignores everything above them. Example: 1041
    /// &amp; 255 = 17 and 17 &amp; 255 = 17, so (1041, 17) gives true. 2052 and 1028 both reduce to
    /// 4 and also match. Because &amp; 255 always yields 0 to 255, negative inputs are compared by
    /// their low byte too, and 0 matches 256.
    /// </summary>
    public static bool MatchesPrimaryLanguage(int lcid, int other)
    {
        return (lcid & 255) == (other & 255);
    }

    /// <summary>
    /// Returns the first form of the code that GetCultureName knows: the code itself, then its low
    /// 12, 11 and 8 bits, and 0 if none is known. There is no 16-bit step as in FindLcidMaskLevel,
    /// but the 12-bit mask already clears those bits. Example: 66569 has no entry, but 66569 &amp;
    /// 4095 = 1033 has one, so 1033 is returned.
    /// </summary>
    public static int NormalizeLcid(int lcid)
    {
        // A code with its own entry comes back unchanged, so codes that are already known, such as
        // 3082, pass straight through.
        if (GetCultureName(lcid) != null)
        {
            return lcid;
        }
        // Masking with 4095 keeps the low 12 bits. For codes below 4096 this changes nothing, so
        // the check only helps when higher bits are set.
        int candidate = lcid & 4095;
        if (GetCultureName(candidate) != null)
        {
            return candidate;
        }
        // Reached only when the 12-bit form is unknown. Example: 3097 has no entry and 3097 & 4095
        // is still 3097, but 3097 & 2047 = 1049 has one, so 1049 is returned.
        candidate = lcid & 2047;
        if (GetCultureName(candidate) != null)
        {
            return candidate;
        }
        // The last try keeps only the low byte. Example: 1287 stays 1287 under the 12-bit and
        // 11-bit masks and has no entry, but 1287 & 255 = 7 has one, so the result is 7.
        candidate = lcid & 255;
        if (GetCultureName(candidate) != null)
        {
            return candidate;
        }
        // 0 signals failure. GetCultureName has no case 0, so a 0 result can't be mistaken for a
        // known code, and passing 0 back in returns 0 again.
        return 0;
    }

    /// <summary>
    /// Reports how many bits had to be cleared before GetCultureName found an entry. It returns 0
    /// for the code as given, 1 to 4 for the 16, 12, 11 and 8-bit masks, and 5 when no mask gives a
    /// known code. Example: 66569 fails directly, and 66569 &amp; 65535 = 1033 succeeds, so the
    /// result is 1. Input 0 yields 5, because every mask leaves it 0.
    /// </summary>
    public static int FindLcidMaskLevel(int lcid)
    {
        if (GetCultureName(lcid) != null)
        {
            return 0;
        }
        // For any code from 0 to 65535 this mask changes nothing and repeats the check above.
        // Level 1 can therefore only come from codes of 65536 or more, or from negative ones.
        if (GetCultureName(lcid & 65535) != null)
        {
            return 1;
        }
        // Level 2 corresponds to NormalizeLcid's first mask. A code that reaches this point and
        // passes is normalized there to the same masked value.
        if (GetCultureName(lcid & 4095) != null)
        {
            return 2;
        }
        // Example: 3097 fails directly and under the 16-bit and 12-bit masks, which all leave it
        // 3097. Then 3097 & 2047 = 1049 has an entry, so the level is 3.
        if (GetCultureName(lcid & 2047) != null)
        {
            return 3;
        }
        // Example: 1287 keeps its value through the 16-bit, 12-bit and 11-bit masks and none of
        // those forms has an entry. 1287 & 255 = 7 does, giving level 4.
        if (GetCultureName(lcid & 255) != null)
        {
            return 4;
        }
        // 5 is one past the last mask level and means no masked form is known. NormalizeLcid
        // returns 0 for exactly these inputs.
        return 5;
    }

    /// <summary>
    /// Returns the StringTable entry for each listed code and null for every other value, including
    /// 0 and negatives. The rest of the class treats a non-null result as the sign of a known code.
    /// The strings are fetched through StringTable.xjd on each call, not stored here. Many of these
    /// keys reappear in ResolveCultureLcid, where language arguments are tested against the same
    /// entries.
    /// </summary>
    public static string GetCultureName(int lcid)
    {
        // Cases are mostly laid out in groups: a code below 256 followed by larger codes that
        // share its low byte, such as 54 and then 1078, since 1078 & 255 = 54. The layout has no
        // effect on results, because switch cases are matched by value.
        switch (lcid)
        {
            // Worked: NormalizeLcid(2102) reaches this group. 2102 and 2102 & 4095 = 2102 have no
            // entry, but 2102 & 2047 = 54 does, so it returns 54, and FindLcidMaskLevel(2102) is
            // 3.
            case 54:
                return StringTable.xjd(-301408604);
            case 1078:
                return StringTable.xjd(-301408621);
            case 28:
                return StringTable.xjd(-301408625);
            case 1052:
                return StringTable.xjd(-301408634);
            case 1:
                return StringTable.xjd(-301408526);
            case 5121:
                return StringTable.xjd(-301408535);
            case 15361:
                return StringTable.xjd(-301408539);
            case 3073:
                return StringTable.xjd(-301408559);
            case 2049:
                return StringTable.xjd(-301408563);
            case 11265:
                return StringTable.xjd(-301408711);
            case 13313:
                return StringTable.xjd(-301408715);
            case 12289:
                return StringTable.xjd(-301408735);
            case 4097:
                return StringTable.xjd(-301408739);
            case 6145:
                return StringTable.xjd(-301408759);
            case 8193:
                return StringTable.xjd(-301408763);
            case 16385:
                return StringTable.xjd(-301408655);
            case 1025:
                return StringTable.xjd(-301408659);
            case 10241:
                return StringTable.xjd(-301408679);
            case 7169:
                return StringTable.xjd(-301408683);
            case 14337:
                return StringTable.xjd(-301408703);
            case 9217:
                return StringTable.xjd(-301408323);
            case 81:
                return StringTable.xjd(-301408343);
            case 1105:
                return StringTable.xjd(-301408352);
            case 82:
                return StringTable.xjd(-301408356);
            case 1106:
                return StringTable.xjd(-301408373);
            case 3153:
                return StringTable.xjd(-301408377);
            case 43:
                return StringTable.xjd(-301408269);
            case 1067:
                return StringTable.xjd(-301408278);
            case 44:
                return StringTable.xjd(-301408282);
            case 2092:
                return StringTable.xjd(-301408291);
            case 1068:
                return StringTable.xjd(-301408308);
            case 45:
                return StringTable.xjd(-301408461);
            case 1069:
                return StringTable.xjd(-301408470);
            case 35:
                return StringTable.xjd(-301408474);
            case 1059:
                return StringTable.xjd(-301408483);
            case 2:
                return StringTable.xjd(-301408503);
            case 1026:
                return StringTable.xjd(-301408512);
            case 69:
                return StringTable.xjd(-301408388);
            case 2117:
                return StringTable.xjd(-301408405);
            case 1093:
                return StringTable.xjd(-301408409);
            case 3:
                return StringTable.xjd(-301408429);
            case 1027:
                return StringTable.xjd(-301408438);
            case 2051:
                return StringTable.xjd(-301408442);
            // The low-byte-4 codes 3076, 5124, 2052, 4, 4100 and 1028 that IsEastAsianLcid accepts
            // each have an entry here, so those predicates and this lookup agree on them.
            case 3076:
                return StringTable.xjd(-301409111);
            case 5124:
                return StringTable.xjd(-301409115);
            case 2052:
                return StringTable.xjd(-301409135);
            case 4:
                return StringTable.xjd(-301409139);
            case 4100:
                return StringTable.xjd(-301409032);
            case 1028:
                return StringTable.xjd(-301409036);
            // 31748 and 30724 both have low byte 4 and both have entries. IsEastAsianLcid lists
            // 31748 but not 30724, and the language switch in ResolveCultureLcid returns 30724 for
            // a language starting with 'zh'.
            case 31748:
                return StringTable.xjd(-301409056);
            case 30724:
                return StringTable.xjd(-301409069);
            case 26:
                return StringTable.xjd(-301409078);
            case 1050:
                return StringTable.xjd(-301409087);
            case 5:
                return StringTable.xjd(-301425738);
            case 1029:
                return StringTable.xjd(-301409219);
            case 6:
                return StringTable.xjd(-301409239);
            case 1030:
                return StringTable.xjd(-301409248);
            case 101:
                return StringTable.xjd(-301351522);
            case 1125:
                return StringTable.xjd(-301409252);
            case 19:
                return StringTable.xjd(-301409265);
            case 2067:
                return StringTable.xjd(-301409274);
            case 1043:
                return StringTable.xjd(-301409166);
            // ResolveCultureLcid tests the language against code 9's key in four region branches.
            // Each of those branches returns a code whose low byte is 9 on a pass, for example
            // 19465 & 255 = 9.
            case 9:
                return StringTable.xjd(-301409170);
            case 3081:
                return StringTable.xjd(-301409179);
            case 10249:
                return StringTable.xjd(-301409199);
            case 4105:
                return StringTable.xjd(-301409203);
            case 9225:
                return StringTable.xjd(-301408839);
            case 6153:
                return StringTable.xjd(-301408843);
            case 16393:
                return StringTable.xjd(-301408863);
            case 8201:
                return StringTable.xjd(-301408867);
            case 5129:
                return StringTable.xjd(-301408887);
            case 13321:
                return StringTable.xjd(-301408891);
            case 14345:
                return StringTable.xjd(-301408783);
            case 19465:
                return StringTable.xjd(-301408787);
            case 17417:
                return StringTable.xjd(-301408807);
            case 7177:
                return StringTable.xjd(-301408811);
            case 11273:
                return StringTable.xjd(-301408831);
            case 2057:
                return StringTable.xjd(-301408963);
            case 1033:
                return StringTable.xjd(-301368362);
            case 12297:
                return StringTable.xjd(-301408983);
            case 18441:
                return StringTable.xjd(-301408987);
            case 37:
                return StringTable.xjd(-301409007);
            case 1061:
                return StringTable.xjd(-301409016);
            case 56:
                return StringTable.xjd(-301409020);
            case 1080:
                return StringTable.xjd(-301408909);
            case 41:
                return StringTable.xjd(-301408913);
            case 1065:
                return StringTable.xjd(-301408922);
            case 11:
                return StringTable.xjd(-301408942);
            case 1035:
                return StringTable.xjd(-301408951);
            // Code 12's key is the most reused language test in ResolveCultureLcid. Five region
            // branches check it and return 2060, 3084, 4108, 5132 or 14348, all with low byte 12;
            // for example 5132 & 255 = 12.
            case 12:
                return StringTable.xjd(-301408955);
            case 7180:
                return StringTable.xjd(-301411652);
            case 2060:
                return StringTable.xjd(-301411665);
            case 3084:
                return StringTable.xjd(-301411685);
            case 1036:
                return StringTable.xjd(-301411689);
            case 5132:
                return StringTable.xjd(-301411709);
            case 6156:
                return StringTable.xjd(-301411585);
            case 4108:
                return StringTable.xjd(-301411605);
            case 8204:
                return StringTable.xjd(-301411609);
            case 9228:
                return StringTable.xjd(-301411629);
            case 10252:
                return StringTable.xjd(-301411633);
            case 11276:
                return StringTable.xjd(-301411781);
            case 12300:
                return StringTable.xjd(-301411785);
            case 13324:
                return StringTable.xjd(-301411805);
            case 14348:
                return StringTable.xjd(-301411809);
            case 15372:
                return StringTable.xjd(-301411829);
            case 86:
                return StringTable.xjd(-301411833);
            case 1110:
                return StringTable.xjd(-301411714);
            case 55:
                return StringTable.xjd(-301411734);
            case 1079:
                return StringTable.xjd(-301411743);
            case 83:
                return StringTable.xjd(-301411747);
            case 1107:
                return StringTable.xjd(-301411756);
            case 84:
                return StringTable.xjd(-301411776);
            case 1108:
                return StringTable.xjd(-301411393);
            case 7:
                return StringTable.xjd(-301411413);
            case 3079:
                return StringTable.xjd(-301411422);
            case 1031:
                return StringTable.xjd(-301411426);
            case 5127:
                return StringTable.xjd(-301411446);
            case 4103:
                return StringTable.xjd(-301411450);
            case 2055:
                return StringTable.xjd(-301411342);
            case 8:
                return StringTable.xjd(-301411346);
            case 1032:
                return StringTable.xjd(-301411355);
            case 71:
                return StringTable.xjd(-301411375);
            case 1095:
                return StringTable.xjd(-301411384);
            case 13:
                return StringTable.xjd(-301411388);
            case 1037:
                return StringTable.xjd(-301411533);
            case 57:
                return StringTable.xjd(-301411537);
            case 1081:
                return StringTable.xjd(-301411546);
            case 14:
                return StringTable.xjd(-301411566);
            case 1038:
                return StringTable.xjd(-301411575);
            case 15:
                return StringTable.xjd(-301411579);
            case 1039:
                return StringTable.xjd(-301411460);
            case 33:
                return StringTable.xjd(-301379500);
            case 1057:
                return StringTable.xjd(-301411480);
            case 16:
                return StringTable.xjd(-301411484);
            case 1040:
                return StringTable.xjd(-301411501);
            case 2064:
                return StringTable.xjd(-301411505);
            // 17 and 1041 have separate entries. FindLcidMaskLevel(1041) is 0, while 1041 + 65536
            // = 66577 gets level 1, since 66577 & 65535 = 1041.
            case 17:
                return StringTable.xjd(-301412165);
            case 1041:
                return StringTable.xjd(-301412174);
            case 75:
                return StringTable.xjd(-301412178);
            case 1099:
                return StringTable.xjd(-301412187);
            case 63:
                return StringTable.xjd(-301412207);
            case 1087:
                return StringTable.xjd(-301412216);
            case 87:
                return StringTable.xjd(-301412220);
            case 1111:
                return StringTable.xjd(-301412110);
            case 18:
                return StringTable.xjd(-301412115);
            case 1042:
                return StringTable.xjd(-301412124);
            case 64:
                return StringTable.xjd(-301412144);
            case 1088:
                return StringTable.xjd(-301412145);
            case 38:
                return StringTable.xjd(-301412293);
            case 1062:
                return StringTable.xjd(-301412302);
            case 39:
                return StringTable.xjd(-301412306);
            case 1063:
                return StringTable.xjd(-301412315);
            case 47:
                return StringTable.xjd(-301412335);
            case 1071:
                return StringTable.xjd(-301412344);
            // Besides 80 and 1104, this group holds 2128, 30800, 31824 and 3152, all with low byte
            // 80 (3152 & 255 = 80). ResolveCultureLcid returns each of them, depending on
            // language, script or region.
            case 80:
                return StringTable.xjd(-301420401);
            case 1104:
                return StringTable.xjd(-301412348);
            case 2128:
                return StringTable.xjd(-301412240);
            case 30800:
                return StringTable.xjd(-301412249);
            case 31824:
                return StringTable.xjd(-301412271);
            case 3152:
                return StringTable.xjd(-301412285);
            case 88:
                return StringTable.xjd(-301411918);
            case 1112:
                return StringTable.xjd(-301411928);
            case 78:
                return StringTable.xjd(-301417193);
            case 1102:
                return StringTable.xjd(-301411941);
            case 62:
                return StringTable.xjd(-301411945);
            case 2110:
                return StringTable.xjd(-301411954);
            case 1086:
                return StringTable.xjd(-301411846);
            // 31764 and 30740 have low byte 20, like 1044 and 2068 around them. The language
            // switch returns 31764 for 'nb' and 30740 for 'nn'. One region branch tests the
            // language against 31764's key to choose 1044.
            case 31764:
                return StringTable.xjd(-301411850);
            case 1044:
                return StringTable.xjd(-301411859);
            case 30740:
                return StringTable.xjd(-301411879);
            case 2068:
                return StringTable.xjd(-301411888);
            case 20:
                return StringTable.xjd(-301411892);
            case 72:
                return StringTable.xjd(-301412037);
            case 1096:
                return StringTable.xjd(-301412046);
            case 21:
                return StringTable.xjd(-301412050);
            case 1045:
                return StringTable.xjd(-301412059);
            case 22:
                return StringTable.xjd(-301412079);
            case 1046:
                return StringTable.xjd(-301412088);
            case 2070:
                return StringTable.xjd(-301412092);
            case 70:
                return StringTable.xjd(-301411984);
            case 1094:
                return StringTable.xjd(-301411985);
            case 31814:
                return StringTable.xjd(-301412005);
            case 2118:
                return StringTable.xjd(-301412011);
            case 23:
                return StringTable.xjd(-301412028);
            case 1047:
                return StringTable.xjd(-301410637);
            case 24:
                return StringTable.xjd(-301410641);
            case 1048:
                return StringTable.xjd(-301410650);
            case 2072:
                return StringTable.xjd(-301410670);
            case 25:
                return StringTable.xjd(-301410674);
            case 1049:
                return StringTable.xjd(-301410683);
            case 2073:
                return StringTable.xjd(-301410575);
            case 79:
                return StringTable.xjd(-301410579);
            case 1103:
                return StringTable.xjd(-301410588);
            // 3098 and 2074 are the two results of one script-only region branch in
            // ResolveCultureLcid. 3098 is also what a language starting with 'sr' returns when no
            // region matched.
            case 3098:
                return StringTable.xjd(-301410608);
            case 2074:
                return StringTable.xjd(-301410617);
            case 27:
                return StringTable.xjd(-301410762);
            case 1051:
                return StringTable.xjd(-301410771);
            case 36:
                return StringTable.xjd(-301410791);
            case 1060:
                return StringTable.xjd(-301410800);
            case 48:
                return StringTable.xjd(-301410804);
            case 1072:
                return StringTable.xjd(-301410693);
            case 40:
                return StringTable.xjd(-301410697);
            case 31784:
                return StringTable.xjd(-301410706);
            case 1064:
                return StringTable.xjd(-301410728);
            case 49:
                return StringTable.xjd(-301410737);
            case 1073:
                return StringTable.xjd(-301410746);
            case 50:
                return StringTable.xjd(-301410382);
            case 1074:
                return StringTable.xjd(-301410391);
            case 2098:
                return StringTable.xjd(-301410395);
            case 52:
                return StringTable.xjd(-301410415);
            case 1076:
                return StringTable.xjd(-301410424);
            case 51:
                return StringTable.xjd(-301410428);
            case 1075:
                return StringTable.xjd(-301410317);
            case 10:
                return StringTable.xjd(-301410321);
            // 22538 is the result of the first region comparison in ResolveCultureLcid, which runs
            // before the region is uppercased. 22538 & 255 = 10, so it shares its low byte with
            // code 10 above.
            case 22538:
                return StringTable.xjd(-301410330);
            case 11274:
                return StringTable.xjd(-301410351);
            case 16394:
                return StringTable.xjd(-301410355);
            case 13322:
                return StringTable.xjd(-301410503);
            case 9226:
                return StringTable.xjd(-301410507);
            case 5130:
                return StringTable.xjd(-301410527);
            case 7178:
                return StringTable.xjd(-301410531);
            case 12298:
                return StringTable.xjd(-301410551);
            case 17418:
                return StringTable.xjd(-301410555);
            case 4106:
                return StringTable.xjd(-301410447);
            case 18442:
                return StringTable.xjd(-301410451);
            case 2058:
                return StringTable.xjd(-301410471);
            case 19466:
                return StringTable.xjd(-301410475);
            case 6154:
                return StringTable.xjd(-301410495);
            case 15370:
                return StringTable.xjd(-301411139);
            case 10250:
                return StringTable.xjd(-301411159);
            case 20490:
                return StringTable.xjd(-301411163);
            case 21514:
                return StringTable.xjd(-301411183);
            case 23562:
                return StringTable.xjd(-301411187);
            case 3082:
                return StringTable.xjd(-301411079);
            case 14346:
                return StringTable.xjd(-301411083);
            case 8202:
                return StringTable.xjd(-301411103);
            case 89:
                return StringTable.xjd(-301411107);
            case 1113:
                return StringTable.xjd(-301411116);
            case 2137:
                return StringTable.xjd(-301411269);
            case 31833:
                return StringTable.xjd(-301411286);
            case 65:
                return StringTable.xjd(-301411292);
            case 1089:
                return StringTable.xjd(-301411309);
            case 29:
                return StringTable.xjd(-301411313);
            case 2077:
                return StringTable.xjd(-301411322);
            case 1053:
                return StringTable.xjd(-301411214);
            case 90:
                return StringTable.xjd(-301411218);
            case 1114:
                return StringTable.xjd(-301411228);
            case 73:
                return StringTable.xjd(-301411241);
            case 1097:
                return StringTable.xjd(-301411250);
            case 2121:
                return StringTable.xjd(-301410886);
            case 68:
                return StringTable.xjd(-301410890);
            case 1092:
                return StringTable.xjd(-301410899);
            case 74:
                return StringTable.xjd(-301410919);
            case 1098:
                return StringTable.xjd(-301410928);
            case 30:
                return StringTable.xjd(-301423263);
            case 1054:
                return StringTable.xjd(-301410932);
            case 66:
                return StringTable.xjd(-301410824);
            case 1090:
                return StringTable.xjd(-301410825);
            case 31:
                return StringTable.xjd(-301410845);
            case 1055:
                return StringTable.xjd(-301410854);
            case 34:
                return StringTable.xjd(-301410858);
            case 1058:
                return StringTable.xjd(-301410867);
            case 32:
                return StringTable.xjd(-301411015);
            case 1056:
                return StringTable.xjd(-301411024);
            case 2080:
                return StringTable.xjd(-301411028);
            case 67:
                return StringTable.xjd(-301411048);
            case 2115:
                return StringTable.xjd(-301411049);
            case 1091:
                return StringTable.xjd(-301411066);
            case 42:
                return StringTable.xjd(-301410955);
            case 1066:
                return StringTable.xjd(-301410964);
            case 53:
                return StringTable.xjd(-301410984);
            case 1077:
                return StringTable.xjd(-301410985);
            case 91:
                return StringTable.xjd(-301411005);
            case 1115:
                return StringTable.xjd(-301454662);
            case 92:
                return StringTable.xjd(-301454666);
            case 1116:
                return StringTable.xjd(-301454676);
            case 31836:
                return StringTable.xjd(-301454702);
            case 93:
                return StringTable.xjd(-301454717);
            case 1117:
                return StringTable.xjd(-301454598);
            case 30813:
                return StringTable.xjd(-301454615);
            case 31837:
                return StringTable.xjd(-301454629);
            case 2141:
                return StringTable.xjd(-301454635);
            case 94:
                return StringTable.xjd(-301454652);
            case 1118:
                return StringTable.xjd(-301454797);
            case 95:
                return StringTable.xjd(-301454801);
            case 1119:
                return StringTable.xjd(-301454811);
            // 4191 has low byte 95 (4191 & 255 = 95). In one region branch of ResolveCultureLcid,
            // a language that passes the test against code 95's key leads to a script test, which
            // picks 1119 or 4191.
            case 4191:
                return StringTable.xjd(-301454837);
            case 30815:
                return StringTable.xjd(-301454727);
            case 31839:
                return StringTable.xjd(-301454742);
            case 2143:
                return StringTable.xjd(-301454757);
            case 96:
                return StringTable.xjd(-301454775);
            case 1120:
                return StringTable.xjd(-301454784);
            case 2144:
                return StringTable.xjd(-301454414);
            case 97:
                return StringTable.xjd(-301454431);
            case 1121:
                return StringTable.xjd(-301454440);
            case 2145:
                return StringTable.xjd(-301454444);
            case 98:
                return StringTable.xjd(-301454464);
            case 1122:
                return StringTable.xjd(-301454337);
            case 99:
                return StringTable.xjd(-301454357);
            case 1123:
                return StringTable.xjd(-301454366);
            case 100:
                return StringTable.xjd(-301454370);
            case 1124:
                return StringTable.xjd(-301454380);
            case 102:
                return StringTable.xjd(-301454393);
            case 1126:
                return StringTable.xjd(-301454531);
            case 103:
                return StringTable.xjd(-301454552);
            case 1127:
                return StringTable.xjd(-301454553);
            case 2151:
                return StringTable.xjd(-301454570);
            case 31847:
                return StringTable.xjd(-301454587);
            case 104:
                return StringTable.xjd(-301454473);
            case 1128:
                return StringTable.xjd(-301454482);
            case 31848:
                return StringTable.xjd(-301454499);
            case 105:
                return StringTable.xjd(-301454513);
            case 1129:
                return StringTable.xjd(-301454523);
            case 106:
                return StringTable.xjd(-301455184);
            case 1130:
                return StringTable.xjd(-301455185);
            case 107:
                return StringTable.xjd(-301455205);
            case 1131:
                return StringTable.xjd(-301455215);
            case 2155:
                return StringTable.xjd(-301455220);
            case 3179:
                return StringTable.xjd(-301455105);
            case 108:
                return StringTable.xjd(-301455126);
            case 1132:
                return StringTable.xjd(-301455136);
            case 109:
                return StringTable.xjd(-301455149);
            case 1133:
                return StringTable.xjd(-301455158);
            case 110:
                return StringTable.xjd(-301455162);
            case 1134:
                return StringTable.xjd(-301455299);
            case 111:
                return StringTable.xjd(-301455319);
            case 1135:
                return StringTable.xjd(-301455328);
            case 112:
                return StringTable.xjd(-301455332);
            case 1136:
                return StringTable.xjd(-301455349);
            case 113:
                return StringTable.xjd(-301455353);
            case 1137:
                return StringTable.xjd(-301455234);
            case 114:
                return StringTable.xjd(-301455251);
            case 1138:
                return StringTable.xjd(-301455260);
            case 115:
                return StringTable.xjd(-301455280);
            case 1139:
                return StringTable.xjd(-301455281);
            case 2163:
                return StringTable.xjd(-301454917);
            case 116:
                return StringTable.xjd(-301454921);
            case 1140:
                return StringTable.xjd(-301454930);
            case 117:
                return StringTable.xjd(-301454950);
            case 1141:
                return StringTable.xjd(-301454960);
            case 118:
                return StringTable.xjd(-301454973);
            case 1142:
                return StringTable.xjd(-301454854);
            case 119:
                return StringTable.xjd(-301454858);
            case 1143:
                return StringTable.xjd(-301454867);
            case 120:
                return StringTable.xjd(-301454887);
            case 1144:
                return StringTable.xjd(-301454896);
            case 121:
                return StringTable.xjd(-301454900);
            case 1145:
                return StringTable.xjd(-301455046);
            case 122:
                return StringTable.xjd(-301455052);
            case 1146:
                return StringTable.xjd(-301455070);
            case 124:
                return StringTable.xjd(-301455075);
            case 1148:
                return StringTable.xjd(-301455093);
            case 126:
                return StringTable.xjd(-301455098);
            case 1150:
                return StringTable.xjd(-301454979);
            case 128:
                return StringTable.xjd(-301454999);
            case 1152:
                return StringTable.xjd(-301455008);
            case 129:
                return StringTable.xjd(-301420410);
            case 1153:
                return StringTable.xjd(-301455012);
            case 130:
                return StringTable.xjd(-301455032);
            case 1154:
                return StringTable.xjd(-301455033);
            case 131:
                return StringTable.xjd(-301453645);
            case 1155:
                return StringTable.xjd(-301453654);
            case 132:
                return StringTable.xjd(-301453658);
            case 1156:
                return StringTable.xjd(-301453668);
            case 133:
                return StringTable.xjd(-301453681);
            case 1157:
                return StringTable.xjd(-301453691);
            case 134:
                return StringTable.xjd(-301453584);
            case 1158:
                return StringTable.xjd(-301453586);
            case 31878:
                return StringTable.xjd(-301453604);
            case 135:
                return StringTable.xjd(-301453619);
            case 1159:
                return StringTable.xjd(-301453628);
            case 136:
                return StringTable.xjd(-301453776);
            case 1160:
                return StringTable.xjd(-301453777);
            case 1164:
                return StringTable.xjd(-301453797);
            // 145 and 1169 are linked in ResolveCultureLcid: the region branch that can return
            // 1169 tests the language against this 145 entry's key, and 1169 - 1024 = 145.
            case 145:
                return StringTable.xjd(-301453801);
            case 1169:
                return StringTable.xjd(-301453810);
            case 146:
                return StringTable.xjd(-301453702);
            case 1170:
                return StringTable.xjd(-301453711);
            case 31890:
                return StringTable.xjd(-301453728);
            // Any unlisted code gives null. NormalizeLcid and FindLcidMaskLevel treat that as
            // unknown and move on to the next mask.
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps a CountryCode to one locale code. Countries not listed, including the enum's Default,
    /// give 0, which GetCultureName doesn't know. Every non-zero result has its own GetCultureName
    /// entry, so NormalizeLcid returns it unchanged.
    /// </summary>
    public static int CountryToLcid(Aspose.Cells.CountryCode country)
    {
        switch (country)
        {
            // Every result here is above 1024, never a bare low byte. That is why LcidToCountry,
            // which matches exact codes, recognizes each of them.
            case Aspose.Cells.CountryCode.USA:
                return 1033;
            case Aspose.Cells.CountryCode.Canada:
                return 4105;
            // LatinAmeric shares 1033 with USA, so converting it and back through LcidToCountry
            // yields USA. Every other listed country round-trips to itself.
            case Aspose.Cells.CountryCode.LatinAmeric:
                return 1033;
            case Aspose.Cells.CountryCode.Russia:
                return 1049;
            case Aspose.Cells.CountryCode.Egypt:
                return 3073;
            case Aspose.Cells.CountryCode.Greece:
                return 1032;
            case Aspose.Cells.CountryCode.Netherlands:
                return 1043;
            case Aspose.Cells.CountryCode.Belgium:
                return 2067;
            case Aspose.Cells.CountryCode.France:
                return 1036;
            case Aspose.Cells.CountryCode.Spain:
                return 3082;
            case Aspose.Cells.CountryCode.Hungary:
                return 1038;
            case Aspose.Cells.CountryCode.Italy:
                return 1040;
            case Aspose.Cells.CountryCode.Switzerland:
                return 2055;
            case Aspose.Cells.CountryCode.Austria:
                return 3079;
            case Aspose.Cells.CountryCode.UnitedKingdom:
                return 2057;
            case Aspose.Cells.CountryCode.Denmark:
                return 1030;
            case Aspose.Cells.CountryCode.Sweden:
                return 1053;
            case Aspose.Cells.CountryCode.Norway:
                return 1044;
            case Aspose.Cells.CountryCode.Poland:
                return 1045;
            case Aspose.Cells.CountryCode.Germany:
                return 1031;
            case Aspose.Cells.CountryCode.Mexico:
                return 2058;
            case Aspose.Cells.CountryCode.Brazil:
                return 1046;
            case Aspose.Cells.CountryCode.Australia:
                return 3081;
            case Aspose.Cells.CountryCode.NewZealand:
                return 5129;
            case Aspose.Cells.CountryCode.Thailand:
                return 1054;
            case Aspose.Cells.CountryCode.Japan:
                return 1041;
            case Aspose.Cells.CountryCode.SouthKorea:
                return 1042;
            case Aspose.Cells.CountryCode.VietNam:
                return 1066;
            case Aspose.Cells.CountryCode.China:
                return 2052;
            case Aspose.Cells.CountryCode.Turkey:
                return 1055;
            case Aspose.Cells.CountryCode.India:
                return 16393;
            case Aspose.Cells.CountryCode.Algeria:
                return 5121;
            case Aspose.Cells.CountryCode.Morocco:
                return 6145;
            case Aspose.Cells.CountryCode.Libya:
                return 4097;
            case Aspose.Cells.CountryCode.Portugal:
                return 2070;
            case Aspose.Cells.CountryCode.Iceland:
                return 1039;
            case Aspose.Cells.CountryCode.Finland:
                return 1035;
            case Aspose.Cells.CountryCode.Czech:
                return 1029;
            case Aspose.Cells.CountryCode.Taiwan:
                return 1028;
            case Aspose.Cells.CountryCode.Lebanon:
                return 12289;
            case Aspose.Cells.CountryCode.Jordan:
                return 11265;
            case Aspose.Cells.CountryCode.Syria:
                return 10241;
            case Aspose.Cells.CountryCode.Iraq:
                return 2049;
            case Aspose.Cells.CountryCode.Kuwait:
                return 13313;
            case Aspose.Cells.CountryCode.Saudi:
                return 1025;
            case Aspose.Cells.CountryCode.UnitedArabEmirates:
                return 14337;
            case Aspose.Cells.CountryCode.Israel:
                return 1037;
            case Aspose.Cells.CountryCode.Qatar:
                return 16385;
            case Aspose.Cells.CountryCode.Iran:
                return 1065;
            // Every unlisted country gets 0. LcidToCountry maps 0 to CountryCode.Default, so
            // Default survives a round trip even though 0 is not a known code.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Inverse of CountryToLcid, matching exact codes only. Some countries also accept their code's
    /// low byte, such as 25 alongside 1049 for Russia. Others accept only the full code: 1033 gives
    /// USA, but 9 gives Default. Codes with extra high bits are not normalized here, so callers
    /// that need that must call NormalizeLcid first.
    /// </summary>
    public static Aspose.Cells.CountryCode LcidToCountry(int lcid)
    {
        switch (lcid)
        {
            case 1033:
                return Aspose.Cells.CountryCode.USA;
            case 4105:
                return Aspose.Cells.CountryCode.Canada;
            // Pairs such as 25 and 1049 let a bare low byte map to the same country as the full
            // code, because 1049 & 255 = 25. Only countries that have such a pair listed get this
            // behavior.
            case 25:
            case 1049:
                return Aspose.Cells.CountryCode.Russia;
            case 3073:
                return Aspose.Cells.CountryCode.Egypt;
            case 8:
            case 1032:
                return Aspose.Cells.CountryCode.Greece;
            case 19:
            case 1043:
                return Aspose.Cells.CountryCode.Netherlands;
            case 2067:
                return Aspose.Cells.CountryCode.Belgium;
            case 12:
            case 1036:
                return Aspose.Cells.CountryCode.France;
            case 10:
            case 3082:
                return Aspose.Cells.CountryCode.Spain;
            case 14:
            case 1038:
                return Aspose.Cells.CountryCode.Hungary;
            case 16:
            case 1040:
                return Aspose.Cells.CountryCode.Italy;
            case 7:
            case 1031:
                return Aspose.Cells.CountryCode.Germany;
            case 2055:
                return Aspose.Cells.CountryCode.Switzerland;
            case 3079:
                return Aspose.Cells.CountryCode.Austria;
            case 2057:
                return Aspose.Cells.CountryCode.UnitedKingdom;
            case 1030:
                return Aspose.Cells.CountryCode.Denmark;
            case 1053:
                return Aspose.Cells.CountryCode.Sweden;
            case 1044:
                return Aspose.Cells.CountryCode.Norway;
            case 1045:
                return Aspose.Cells.CountryCode.Poland;
            case 2058:
                return Aspose.Cells.CountryCode.Mexico;
            case 1046:
                return Aspose.Cells.CountryCode.Brazil;
            case 3081:
                return Aspose.Cells.CountryCode.Australia;
            case 5129:
                return Aspose.Cells.CountryCode.NewZealand;
            case 1054:
                return Aspose.Cells.CountryCode.Thailand;
            case 17:
            case 1041:
                return Aspose.Cells.CountryCode.Japan;
            case 18:
            case 1042:
                return Aspose.Cells.CountryCode.SouthKorea;
            case 42:
            case 1066:
                return Aspose.Cells.CountryCode.VietNam;
            // China is reached only through 2052. A bare 4 and 3076 give Default, and 1028, which
            // has the same low byte, gives Taiwan.
            case 2052:
                return Aspose.Cells.CountryCode.China;
            case 31:
            case 1055:
                return Aspose.Cells.CountryCode.Turkey;
            case 16393:
                return Aspose.Cells.CountryCode.India;
            case 5121:
                return Aspose.Cells.CountryCode.Algeria;
            case 6145:
                return Aspose.Cells.CountryCode.Morocco;
            case 4097:
                return Aspose.Cells.CountryCode.Libya;
            case 22:
            case 2070:
                return Aspose.Cells.CountryCode.Portugal;
            case 15:
            case 1039:
                return Aspose.Cells.CountryCode.Iceland;
            case 11:
            case 1035:
                return Aspose.Cells.CountryCode.Finland;
            case 5:
            case 1029:
                return Aspose.Cells.CountryCode.Czech;
            // Taiwan is reached only through 1028. It shares low byte 4 with China's 2052, so a
            // bare 4 matches neither country.
            case 1028:
                return Aspose.Cells.CountryCode.Taiwan;
            case 12289:
                return Aspose.Cells.CountryCode.Lebanon;
            case 11265:
                return Aspose.Cells.CountryCode.Jordan;
            case 10241:
                return Aspose.Cells.CountryCode.Syria;
            case 2049:
                return Aspose.Cells.CountryCode.Iraq;
            case 13313:
                return Aspose.Cells.CountryCode.Kuwait;
            case 1025:
                return Aspose.Cells.CountryCode.Saudi;
            case 14337:
                return Aspose.Cells.CountryCode.UnitedArabEmirates;
            case 1037:
                return Aspose.Cells.CountryCode.Israel;
            case 16385:
                return Aspose.Cells.CountryCode.Qatar;
            case 1065:
                return Aspose.Cells.CountryCode.Iran;
            // Default covers every unlisted code, including 0, negatives and CountryToLcid's own 0
            // result.
            default:
                return Aspose.Cells.CountryCode.Default;
        }
    }

    /// <summary>
    /// Splits a hyphenated culture name into language, optional script and region, then passes them
    /// to ResolveCultureLcid. With one dash the second part is the region. With two or more, the
    /// middle part is the script and everything after the second dash is the region, so "a-b-c-d"
    /// gives region "c-d". cultureName must not be null, because IndexOf is called on it directly.
    /// </summary>
    public static int CultureNameToLcid(string cultureName)
    {
        // IndexOf with a char compares ordinally, so only the ASCII hyphen splits the name.
        // Underscores and other separators stay inside whichever part they fall in.
        int firstDash = cultureName.IndexOf('-');
        if (firstDash < 0)
        {
            // With no dash, the whole name is the language and both region and script are null, so
            // only the language switch in ResolveCultureLcid runs. An empty name arrives here and
            // produces 0.
            return ResolveCultureLcid(cultureName, null, null);
        }
        // The search resumes after the first dash, so a second dash, if found, always lies later
        // in the string.
        int secondDash = cultureName.IndexOf('-', firstDash + 1);
        if (secondDash < 0)
        {
            // Exactly one dash. Example: "xx-YY" has firstDash = 2, giving language "xx" and
            // region "YY". A trailing dash, as in "xx-", gives an empty region, which
            // ResolveCultureLcid skips just like null.
            return ResolveCultureLcid(cultureName.Substring(0, firstDash), cultureName.Substring(firstDash + 1), null);
        }
        // Two or more dashes. Example: "xx-Yyyy-ZZ" has firstDash = 2 and secondDash = 7. The
        // language is "xx", the script is Substring(3, 7 - 2 - 1) = "Yyyy" and the region is
        // Substring(8) = "ZZ". Adjacent dashes, as in "xx--ZZ", give an empty script, which the
        // resolver treats as absent.
        return ResolveCultureLcid(cultureName.Substring(0, firstDash), cultureName.Substring(secondDash + 1), cultureName.Substring(firstDash + 1, secondDash - firstDash - 1));
    }

    /// <summary>
    /// Resolves culture-name parts to a locale code in two stages. First comes a chain of region
    /// comparisons; each returns a code once its region matches, and some branches pick between
    /// alternatives with language or script tests. Then, only if no region matched or none was
    /// given, a switch on the first two letters of the language decides. The result is 0 when
    /// neither stage matches. Within a branch the first passing test wins, so reordering tests
    /// changes results whenever more than one could pass.
    /// </summary>
    public static int ResolveCultureLcid(string language, string region, string script)
    {
        // A null or empty region skips the whole chain, and so does a region that matches none of
        // the entries. In both cases control reaches the language switch with language and script
        // unchanged, because every matched region branch returns.
        if (!string.IsNullOrEmpty(region))
        {
            // The first two comparisons run on the region exactly as given, before the uppercase
            // step below, so they are case-sensitive against their table entries.
            if (region.Equals(StringTable.xjd(-301453742)))
            {
                return 22538;
            }
            if (region.Equals(StringTable.xjd(-301453752)))
            {
                // Worked: a language that passes the test against code 121's key returns 1145, and
                // 1145 & 255 = 121. Any other language, including null, gets 7180, and 7180 & 255
                // = 12.
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301454900)))
                {
                    return 1145;
                }
                return 7180;
            }
            // From here on the region is uppercased, so a table entry containing lowercase letters
            // can never equal it. Only this local copy changes; language and script are left as
            // passed.
            region = region.ToUpper();
            // A language that passes the test against code 9's key returns 19465, whose low byte
            // is 9. Otherwise the result is 14337, the same code CountryToLcid gives for
            // UnitedArabEmirates.
            if (region.Equals(StringTable.xjd(-301453754)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301409170)))
                {
                    return 19465;
                }
                return 14337;
            }
            // Tests the language against code 41's key. A pass returns 1164; otherwise the result
            // is 1123, whose low byte is 99.
            if (region.Equals(StringTable.xjd(-301453379)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301408913)))
                {
                    return 1164;
                }
                return 1123;
            }
            if (region.Equals(StringTable.xjd(-301453388)))
            {
                return 1052;
            }
            if (region.Equals(StringTable.xjd(-301453405)))
            {
                return 1067;
            }
            if (region.Equals(StringTable.xjd(-301453414)))
            {
                return 11274;
            }
            if (region.Equals(StringTable.xjd(-301453423)))
            {
                return 3079;
            }
            if (region.Equals(StringTable.xjd(-301453432)))
            {
                return 3081;
            }
            // This is one of three branches that look only at the script, all testing it against
            // the same key; the other two return 2074 or 3098, and 1091 or 2115. Here a pass gives
            // 2092, else 1068, and both have low byte 44 (2092 & 255 = 44).
            if (region.Equals(StringTable.xjd(-301453433)))
            {
                if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301453314)))
                {
                    return 2092;
                }
                return 1068;
            }
            if (region.Equals(StringTable.xjd(-301453333)))
            {
                return 2117;
            }
            // The language goes to StringHelper.bfha as passed, with no lowercasing, unlike the
            // branches that compare with Equals. A pass against code 12's key gives 2060,
            // otherwise 2067.
            if (region.Equals(StringTable.xjd(-301453342)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301408955)))
                {
                    return 2060;
                }
                return 2067;
            }
            if (region.Equals(StringTable.xjd(-301453351)))
            {
                return 1026;
            }
            if (region.Equals(StringTable.xjd(-301453360)))
            {
                return 15361;
            }
            if (region.Equals(StringTable.xjd(-301453361)))
            {
                return 2110;
            }
            if (region.Equals(StringTable.xjd(-301453370)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301455205)))
                {
                    return 1131;
                }
                return 16394;
            }
            if (region.Equals(StringTable.xjd(-301354092)))
            {
                return 1046;
            }
            if (region.Equals(StringTable.xjd(-301453507)))
            {
                return 3153;
            }
            if (region.Equals(StringTable.xjd(-301453516)))
            {
                return 2098;
            }
            if (region.Equals(StringTable.xjd(-301453533)))
            {
                return 1059;
            }
            if (region.Equals(StringTable.xjd(-301453542)))
            {
                return 10249;
            }
            // Checks three languages in order before defaulting to 4105: code 12's key gives 3084,
            // code 124's gives 1148, and code 93's defers to the script, which picks 1117 or 2141.
            // All five results carry the low byte of the key that selected them, for example 3084
            // & 255 = 12 and 2141 & 255 = 93.
            if (region.Equals(StringTable.xjd(-301453551)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301408955)))
                    {
                        return 3084;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455075)))
                    {
                        return 1148;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454717)))
                    {
                        if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301453560)))
                        {
                            return 1117;
                        }
                        return 2141;
                    }
                }
                return 4105;
            }
            if (region.Equals(StringTable.xjd(-301453563)))
            {
                return 9225;
            }
            if (region.Equals(StringTable.xjd(-301453444)))
            {
                return 9228;
            }
            // This branch lowercases the language and compares with Equals, so it matches only a
            // language equal to the table entry for code 12, 16 or 23 after lowercasing. The
            // results 4108, 2064 and 1047 have low bytes 12, 16 and 23; anything else yields 2055.
            if (region.Equals(StringTable.xjd(-301453461)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    // Reassigning language affects only this branch, and the branch always
                    // returns, so the language switch never sees the lowered value.
                    language = language.ToLower();
                    // Equals after ToLower is an exact match. Nothing besides letter case is
                    // adjusted, so surrounding spaces or extra characters make the comparison
                    // fail.
                    if (language.Equals(StringTable.xjd(-301408955)))
                    {
                        return 4108;
                    }
                    if (language.Equals(StringTable.xjd(-301411484)))
                    {
                        return 2064;
                    }
                    if (language.Equals(StringTable.xjd(-301412028)))
                    {
                        return 1047;
                    }
                }
                return 2055;
            }
            // 4 and 31748, returned by these two adjacent region branches, are both accepted by
            // IsEastAsianLcid and give VERTICAL from GetEastAsianFlag.
            if (region.Equals(StringTable.xjd(-301453470)))
            {
                return 4;
            }
            if (region.Equals(StringTable.xjd(-301453480)))
            {
                return 31748;
            }
            if (region.Equals(StringTable.xjd(-301453482)))
            {
                return 12300;
            }
            // A pass against code 122's key gives 1146 (1146 & 255 = 122); otherwise the result is
            // 13322.
            if (region.Equals(StringTable.xjd(-301453491)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301455052)))
                {
                    return 1146;
                }
                return 13322;
            }
            if (region.Equals(StringTable.xjd(-301453500)))
            {
                return 11276;
            }
            // Four language tests each return a code with the tested key's low byte: 1105 (81),
            // 1144 (120), 2128 (80) and 1152 (128). With no language, or no passing test, the
            // result is 2052.
            if (region.Equals(StringTable.xjd(-301454157)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301408343)))
                    {
                        return 1105;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454887)))
                    {
                        return 1144;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301420401)))
                    {
                        return 2128;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454999)))
                    {
                        return 1152;
                    }
                }
                return 2052;
            }
            if (region.Equals(StringTable.xjd(-301454166)))
            {
                return 9226;
            }
            if (region.Equals(StringTable.xjd(-301454175)))
            {
                return 5130;
            }
            if (region.Equals(StringTable.xjd(-301454184)))
            {
                return 23562;
            }
            if (region.Equals(StringTable.xjd(-301454185)))
            {
                return 1029;
            }
            if (region.Equals(StringTable.xjd(-301454194)))
            {
                return 1031;
            }
            if (region.Equals(StringTable.xjd(-301454203)))
            {
                return 1030;
            }
            if (region.Equals(StringTable.xjd(-301454084)))
            {
                return 7178;
            }
            // Code 95's key decides between 2143 and 5121. 5121 is CountryToLcid's code for
            // Algeria, so LcidToCountry maps this default back to that country.
            if (region.Equals(StringTable.xjd(-301454101)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301454801)))
                {
                    return 2143;
                }
                return 5121;
            }
            if (region.Equals(StringTable.xjd(-301454110)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301455205)))
                {
                    return 2155;
                }
                return 12298;
            }
            if (region.Equals(StringTable.xjd(-301454119)))
            {
                return 1061;
            }
            if (region.Equals(StringTable.xjd(-301454128)))
            {
                return 3073;
            }
            if (region.Equals(StringTable.xjd(-301454129)))
            {
                return 2163;
            }
            // Lowercases the language. A match on code 3's key defers to the script: 2051 if the
            // script passes, else 1027, both with low byte 3 (2051 = 8 × 256 + 3). Codes 45 and 86
            // give 1069 and 1110, and everything else gives 3082.
            if (region.Equals(StringTable.xjd(-301454138)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    language = language.ToLower();
                    if (language.Equals(StringTable.xjd(-301408429)))
                    {
                        // The script is consulted only after the language has matched code 3's
                        // key, so a script alone can never select 2051.
                        if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301454275)))
                        {
                            return 2051;
                        }
                        return 1027;
                    }
                    if (language.Equals(StringTable.xjd(-301408461)))
                    {
                        return 1069;
                    }
                    if (language.Equals(StringTable.xjd(-301411833)))
                    {
                        return 1110;
                    }
                }
                return 3082;
            }
            // Language tests against codes 114 and 115 return 1138 or 1139. Otherwise the result
            // is 1118, including when the language is null or empty.
            if (region.Equals(StringTable.xjd(-301454290)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301455251)))
                    {
                        return 1138;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455280)))
                    {
                        return 1139;
                    }
                }
                return 1118;
            }
            // A pass against code 29's key gives 2077 (2077 & 255 = 29); otherwise the result is
            // 1035.
            if (region.Equals(StringTable.xjd(-301454299)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301411313)))
                {
                    return 2077;
                }
                return 1035;
            }
            if (region.Equals(StringTable.xjd(-301454308)))
            {
                return 1080;
            }
            // Checks languages for codes 126, 131, 132 and 130 in that order, returning 1150,
            // 1155, 1156 or 1154. If none passes, the branch returns 1036.
            if (region.Equals(StringTable.xjd(-301454325)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301455098)))
                    {
                        return 1150;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301453645)))
                    {
                        return 1155;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301453658)))
                    {
                        return 1156;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455032)))
                    {
                        return 1154;
                    }
                }
                return 1036;
            }
            // Tests for codes 82 and 145 return 1106 and 1169, since 1169 - 1024 = 145. Otherwise
            // the result is 2057.
            if (region.Equals(StringTable.xjd(-301454334)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301408356)))
                    {
                        return 1106;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301453801)))
                    {
                        return 1169;
                    }
                }
                return 2057;
            }
            if (region.Equals(StringTable.xjd(-301454215)))
            {
                return 1079;
            }
            if (region.Equals(StringTable.xjd(-301454224)))
            {
                return 1135;
            }
            if (region.Equals(StringTable.xjd(-301454225)))
            {
                return 1032;
            }
            // Code 134's key gives 1158 (1158 & 255 = 134). That is the same low byte as the plain
            // 134 that a language starting with 'q' can fall back to in the switch below.
            if (region.Equals(StringTable.xjd(-301454234)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301453584)))
                {
                    return 1158;
                }
                return 4106;
            }
            if (region.Equals(StringTable.xjd(-301454243)))
            {
                return 3076;
            }
            if (region.Equals(StringTable.xjd(-301454252)))
            {
                return 18442;
            }
            if (region.Equals(StringTable.xjd(-301454269)))
            {
                return 1050;
            }
            if (region.Equals(StringTable.xjd(-301453894)))
            {
                return 15372;
            }
            if (region.Equals(StringTable.xjd(-301453903)))
            {
                return 1038;
            }
            // Code 9's key again: a pass gives 14345, with low byte 9, otherwise 1057.
            if (region.Equals(StringTable.xjd(-301405704)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301409170)))
                {
                    return 14345;
                }
                return 1057;
            }
            if (region.Equals(StringTable.xjd(-301453912)))
            {
                return 6153;
            }
            if (region.Equals(StringTable.xjd(-301453913)))
            {
                return 1037;
            }
            // The longest language list. The language is lowercased and compared by Equals against
            // sixteen keys, and each result has the tested code as its low byte; for example 2144
            // & 255 = 96 and 2080 & 255 = 32. An unmatched or missing language gives 16393.
            if (region.Equals(StringTable.xjd(-301453922)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    language = language.ToLower();
                    if (language.Equals(StringTable.xjd(-301408388)))
                    {
                        return 1093;
                    }
                    if (language.Equals(StringTable.xjd(-301411375)))
                    {
                        return 1095;
                    }
                    if (language.Equals(StringTable.xjd(-301411537)))
                    {
                        return 1081;
                    }
                    if (language.Equals(StringTable.xjd(-301412178)))
                    {
                        return 1099;
                    }
                    if (language.Equals(StringTable.xjd(-301412220)))
                    {
                        return 1111;
                    }
                    if (language.Equals(StringTable.xjd(-301454775)))
                    {
                        return 2144;
                    }
                    if (language.Equals(StringTable.xjd(-301411918)))
                    {
                        return 1112;
                    }
                    if (language.Equals(StringTable.xjd(-301417193)))
                    {
                        return 1102;
                    }
                    if (language.Equals(StringTable.xjd(-301454431)))
                    {
                        return 2145;
                    }
                    if (language.Equals(StringTable.xjd(-301412037)))
                    {
                        return 1096;
                    }
                    if (language.Equals(StringTable.xjd(-301411984)))
                    {
                        return 1094;
                    }
                    if (language.Equals(StringTable.xjd(-301410579)))
                    {
                        return 1103;
                    }
                    if (language.Equals(StringTable.xjd(-301411107)))
                    {
                        return 1113;
                    }
                    if (language.Equals(StringTable.xjd(-301411241)))
                    {
                        return 1097;
                    }
                    if (language.Equals(StringTable.xjd(-301410919)))
                    {
                        return 1098;
                    }
                    if (language.Equals(StringTable.xjd(-301411015)))
                    {
                        return 2080;
                    }
                }
                return 16393;
            }
            // Code 146's key gives 1170. Otherwise the result is 2049, which LcidToCountry maps to
            // Iraq.
            if (region.Equals(StringTable.xjd(-301453931)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301453702)))
                {
                    return 1170;
                }
                return 2049;
            }
            if (region.Equals(StringTable.xjd(-301453940)))
            {
                return 1065;
            }
            if (region.Equals(StringTable.xjd(-301453829)))
            {
                return 1039;
            }
            if (region.Equals(StringTable.xjd(-301453838)))
            {
                return 1040;
            }
            if (region.Equals(StringTable.xjd(-301453847)))
            {
                return 8201;
            }
            if (region.Equals(StringTable.xjd(-301453856)))
            {
                return 11265;
            }
            if (region.Equals(StringTable.xjd(-301453857)))
            {
                return 1041;
            }
            if (region.Equals(StringTable.xjd(-301453866)))
            {
                return 1089;
            }
            if (region.Equals(StringTable.xjd(-301453875)))
            {
                return 1088;
            }
            if (region.Equals(StringTable.xjd(-301453884)))
            {
                return 1107;
            }
            if (region.Equals(StringTable.xjd(-301454029)))
            {
                return 1042;
            }
            if (region.Equals(StringTable.xjd(-301454038)))
            {
                return 13313;
            }
            if (region.Equals(StringTable.xjd(-301454047)))
            {
                return 1087;
            }
            if (region.Equals(StringTable.xjd(-301454056)))
            {
                return 1108;
            }
            if (region.Equals(StringTable.xjd(-301454057)))
            {
                return 12289;
            }
            if (region.Equals(StringTable.xjd(-301354300)))
            {
                return 5127;
            }
            // A pass against code 91's key gives 1115 (1115 & 255 = 91); otherwise the result is
            // 2121.
            if (region.Equals(StringTable.xjd(-301454066)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301411005)))
                {
                    return 1115;
                }
                return 2121;
            }
            if (region.Equals(StringTable.xjd(-301454075)))
            {
                return 1063;
            }
            if (region.Equals(StringTable.xjd(-301453956)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301408955)))
                    {
                        return 5132;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455162)))
                    {
                        return 1134;
                    }
                }
                return 4103;
            }
            if (region.Equals(StringTable.xjd(-301453973)))
            {
                return 1062;
            }
            if (region.Equals(StringTable.xjd(-301453982)))
            {
                return 4097;
            }
            // A pass on code 12's key gives 14348. On code 95's key the script decides between
            // 1119 and 4191. The language is checked before the script, so a script alone never
            // changes the result here; the default is 6145.
            if (region.Equals(StringTable.xjd(-301453991)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301408955)))
                    {
                        return 14348;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454801)))
                    {
                        if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301454000)))
                        {
                            return 1119;
                        }
                        return 4191;
                    }
                }
                return 6145;
            }
            if (region.Equals(StringTable.xjd(-301454003)))
            {
                return 6156;
            }
            // Code 25's key gives 2073, otherwise 2072. 2073 has low byte 25 and 2072 has low byte
            // 24.
            if (region.Equals(StringTable.xjd(-301454012)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301410674)))
                {
                    return 2073;
                }
                return 2072;
            }
            if (region.Equals(StringTable.xjd(-301456717)))
            {
                return 1071;
            }
            if (region.Equals(StringTable.xjd(-301456726)))
            {
                return 13324;
            }
            if (region.Equals(StringTable.xjd(-301456735)))
            {
                return 1109;
            }
            // Only the script is consulted here, against the same key the 'mn' case of the
            // language switch uses to choose 31824. A pass returns 3152, otherwise 1104.
            if (region.Equals(StringTable.xjd(-301456744)))
            {
                if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301456745)))
                {
                    return 3152;
                }
                return 1104;
            }
            if (region.Equals(StringTable.xjd(-301456756)))
            {
                return 5124;
            }
            if (region.Equals(StringTable.xjd(-301456645)))
            {
                return 1125;
            }
            if (region.Equals(StringTable.xjd(-301456654)))
            {
                return 2058;
            }
            // Code 9's key gives 17417 (17417 & 255 = 9); otherwise the result is 1086.
            if (region.Equals(StringTable.xjd(-301456663)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301409170)))
                {
                    return 17417;
                }
                return 1086;
            }
            // Six language tests run in order, for codes 104, 103, 105, 112, 113 and 106, and
            // return 1128, 1127, 1129, 1136, 1137 and 1130. The default 1126 has low byte 102.
            if (region.Equals(StringTable.xjd(-301456672)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301454473)))
                    {
                        return 1128;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454552)))
                    {
                        return 1127;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454513)))
                    {
                        return 1129;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455332)))
                    {
                        return 1136;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455353)))
                    {
                        return 1137;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455184)))
                    {
                        return 1130;
                    }
                }
                return 1126;
            }
            if (region.Equals(StringTable.xjd(-301456673)))
            {
                return 19466;
            }
            // Code 98's key gives 1122; otherwise the result is 1043, CountryToLcid's code for
            // Netherlands.
            if (region.Equals(StringTable.xjd(-301456682)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301454464)))
                {
                    return 1122;
                }
                return 1043;
            }
            // The test uses code 31764's key, and a pass returns 1044, whose low byte 20 equals
            // 31764 & 255. Other languages, and a missing one, give 2068.
            if (region.Equals(StringTable.xjd(-301456691)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301411850)))
                {
                    return 1044;
                }
                return 2068;
            }
            if (region.Equals(StringTable.xjd(-301456700)))
            {
                return 1121;
            }
            // Code 129's key gives 1153. Otherwise the result is 5129, the code CountryToLcid uses
            // for NewZealand.
            if (region.Equals(StringTable.xjd(-301456845)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301420410)))
                {
                    return 1153;
                }
                return 5129;
            }
            if (region.Equals(StringTable.xjd(-301456854)))
            {
                return 8193;
            }
            if (region.Equals(StringTable.xjd(-301456863)))
            {
                return 6154;
            }
            // Code 107's key is also tested in two other region branches and by the 'q' case of
            // the language switch. Here a pass gives 3179 (3179 & 255 = 107), else 10250.
            if (region.Equals(StringTable.xjd(-301456872)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301455205)))
                {
                    return 3179;
                }
                return 10250;
            }
            // Code 100's key gives 1124. Otherwise the result is 13321, one of the codes
            // IsLatinScriptLcid accepts.
            if (region.Equals(StringTable.xjd(-301456873)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301454370)))
                {
                    return 1124;
                }
                return 13321;
            }
            // Code 70's key gives 2118 and code 89's gives 2137. Both keys also appear in the long
            // lowercased list above, where they give 1094 and 1113, so the same language lands on
            // different codes depending on the region.
            if (region.Equals(StringTable.xjd(-301456882)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301411984)))
                    {
                        return 2118;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301411107)))
                    {
                        return 2137;
                    }
                }
                return 1056;
            }
            if (region.Equals(StringTable.xjd(-301456891)))
            {
                return 1045;
            }
            if (region.Equals(StringTable.xjd(-301456772)))
            {
                return 20490;
            }
            if (region.Equals(StringTable.xjd(-301456789)))
            {
                return 2070;
            }
            // Code 116's key gives 1140 (1140 & 255 = 116); otherwise the result is 15370.
            if (region.Equals(StringTable.xjd(-301456798)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301454921)))
                {
                    return 1140;
                }
                return 15370;
            }
            if (region.Equals(StringTable.xjd(-301456807)))
            {
                return 16385;
            }
            if (region.Equals(StringTable.xjd(-301456816)))
            {
                return 8204;
            }
            if (region.Equals(StringTable.xjd(-301456817)))
            {
                return 1048;
            }
            // Languages for codes 109, 133 and 68 return 1133, 1157 and 1092. Otherwise the result
            // is 1049, which has low byte 25.
            if (region.Equals(StringTable.xjd(-301456826)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301455149)))
                    {
                        return 1133;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301453681)))
                    {
                        return 1157;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410890)))
                    {
                        return 1092;
                    }
                }
                return 1049;
            }
            if (region.Equals(StringTable.xjd(-301456451)))
            {
                return 1159;
            }
            if (region.Equals(StringTable.xjd(-301456460)))
            {
                return 1025;
            }
            if (region.Equals(StringTable.xjd(-301456477)))
            {
                return 1053;
            }
            // Code 9's key gives 18441, a code IsLatinScriptLcid accepts. Otherwise the result is
            // 4100, which IsEastAsianLcid accepts.
            if (region.Equals(StringTable.xjd(-301456486)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301409170)))
                {
                    return 18441;
                }
                return 4100;
            }
            if (region.Equals(StringTable.xjd(-301456495)))
            {
                return 1060;
            }
            if (region.Equals(StringTable.xjd(-301456504)))
            {
                return 1051;
            }
            // Code 103's key gives 2151 and code 136's gives 1160. The same 103 key is also tested
            // in the branch whose result can be 1127.
            if (region.Equals(StringTable.xjd(-301456505)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301454552)))
                    {
                        return 2151;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301453776)))
                    {
                        return 1160;
                    }
                }
                return 10252;
            }
            if (region.Equals(StringTable.xjd(-301456386)))
            {
                return 1143;
            }
            // This script-only branch shares its key with the branches returning 2092 or 1068 and
            // 2115 or 1091. Here a pass gives 3098, else 2074.
            if (region.Equals(StringTable.xjd(-301456395)))
            {
                if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301453314)))
                {
                    return 3098;
                }
                return 2074;
            }
            if (region.Equals(StringTable.xjd(-301456404)))
            {
                return 17418;
            }
            // Tests the language against code 1's key and returns 10241 on a pass (10241 & 255 =
            // 1), else 1114.
            if (region.Equals(StringTable.xjd(-301456421)))
            {
                if (!string.IsNullOrEmpty(language) && StringHelper.bfha(language, StringTable.xjd(-301408526)))
                {
                    return 10241;
                }
                return 1114;
            }
            if (region.Equals(StringTable.xjd(-301456430)))
            {
                return 1054;
            }
            if (region.Equals(StringTable.xjd(-301456439)))
            {
                return 1064;
            }
            if (region.Equals(StringTable.xjd(-301456448)))
            {
                return 1090;
            }
            if (region.Equals(StringTable.xjd(-301456577)))
            {
                return 7169;
            }
            if (region.Equals(StringTable.xjd(-301354006)))
            {
                return 1055;
            }
            if (region.Equals(StringTable.xjd(-301456586)))
            {
                return 11273;
            }
            if (region.Equals(StringTable.xjd(-301456595)))
            {
                return 1028;
            }
            if (region.Equals(StringTable.xjd(-301456604)))
            {
                return 1058;
            }
            // Languages for codes 10, 92 and 117 return 21514, 1116 and 1141. Every other case,
            // including no language, gives 1033, so a region match alone lands on that code.
            if (region.Equals(StringTable.xjd(-301368382)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301410321)))
                    {
                        return 21514;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454666)))
                    {
                        return 1116;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301454950)))
                    {
                        return 1141;
                    }
                }
                return 1033;
            }
            if (region.Equals(StringTable.xjd(-301456621)))
            {
                return 14346;
            }
            // This is the third branch that uses that script key: 2115 on a pass, else 1091. Both
            // have low byte 67, as do the 'uz' results in the language switch.
            if (region.Equals(StringTable.xjd(-301456630)))
            {
                if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301453314)))
                {
                    return 2115;
                }
                return 1091;
            }
            if (region.Equals(StringTable.xjd(-301456639)))
            {
                return 1142;
            }
            if (region.Equals(StringTable.xjd(-301456520)))
            {
                return 8202;
            }
            if (region.Equals(StringTable.xjd(-301456521)))
            {
                return 1066;
            }
            if (region.Equals(StringTable.xjd(-301456530)))
            {
                return 9217;
            }
            // Eight language tests, for codes 54, 108 and 48 through 53, return 1078, 1132 and
            // 1072 through 1077; each is 1024 plus the tested code. With no pass the branch
            // returns 7177.
            if (region.Equals(StringTable.xjd(-301456539)))
            {
                if (!string.IsNullOrEmpty(language))
                {
                    if (StringHelper.bfha(language, StringTable.xjd(-301408604)))
                    {
                        return 1078;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301455126)))
                    {
                        return 1132;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410804)))
                    {
                        return 1072;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410737)))
                    {
                        return 1073;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410382)))
                    {
                        return 1074;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410428)))
                    {
                        return 1075;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410415)))
                    {
                        return 1076;
                    }
                    if (StringHelper.bfha(language, StringTable.xjd(-301410984)))
                    {
                        return 1077;
                    }
                }
                return 7177;
            }
            // This is the last region entry. A region that matches nothing above leaves this block
            // without a result, and the language switch decides.
            if (region.Equals(StringTable.xjd(-301456548)))
            {
                return 12297;
            }
        }
        // Only the first two characters are examined, plus the length in a few cases, and letters
        // match in either case. So any string of two or more characters that starts with a listed
        // pair yields a non-zero code. A language shorter than two characters returns 0.
        if (!string.IsNullOrEmpty(language) && language.Length >= 2)
        {
            // The outer switch has a case for every letter A to Z and no default. A first
            // character that is not an ASCII letter falls through to the final return 0.
            char first = language[0];
            switch (first)
            {
                case 'A':
                case 'a':
                    switch (language[1])
                    {
                        case 'F':
                        case 'f':
                            return 54;
                        case 'M':
                        case 'm':
                            return 94;
                        case 'R':
                        case 'r':
                            // Length decides here: exactly two characters give 1, and anything
                            // longer, such as "arx", gives 122. Compare the 'fi' and 'ko' cases,
                            // which test for exactly three characters instead.
                            if (language.Length > 2)
                            {
                                return 122;
                            }
                            return 1;
                        case 'Z':
                        case 'z':
                            return 44;
                        default:
                            return 0;
                    }
                case 'B':
                case 'b':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 109;
                        case 'E':
                        case 'e':
                            return 35;
                        case 'G':
                        case 'g':
                            return 2;
                        case 'I':
                        case 'i':
                            return 102;
                        case 'R':
                        case 'r':
                            return 126;
                        default:
                            return 0;
                    }
                case 'C':
                case 'c':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 3;
                        case 'H':
                        case 'h':
                            // The script decides: a pass against this key gives 31836 (31836 & 255
                            // = 92), otherwise 92.
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301456565)))
                            {
                                return 31836;
                            }
                            return 92;
                        case 'O':
                        case 'o':
                            return 131;
                        case 'S':
                        case 's':
                            return 5;
                        default:
                            return 0;
                    }
                case 'D':
                case 'd':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 6;
                        case 'E':
                        case 'e':
                            return 7;
                        // The second letters 'i' and 'v' lead to the same code, 101.
                        case 'I':
                        case 'V':
                        case 'i':
                        case 'v':
                            return 101;
                        case 'Z':
                        case 'z':
                            // This is one of the fixed results above 255 in this switch: 'dz' in
                            // any case returns 3153 without checking length or script.
                            return 3153;
                        default:
                            return 0;
                    }
                case 'E':
                case 'e':
                    switch (language[1])
                    {
                        case 'L':
                        case 'l':
                            return 8;
                        case 'N':
                        case 'n':
                            return 9;
                        case 'S':
                        case 's':
                            return 10;
                        case 'T':
                        case 't':
                            return 37;
                        case 'U':
                        case 'u':
                            return 45;
                        default:
                            return 0;
                    }
                case 'F':
                case 'f':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 41;
                        case 'F':
                        case 'f':
                            // The same script key is also tested for 'ha', for languages starting
                            // with 'q', and for 'uz'. Here a pass gives 31847, otherwise 103.
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301456576)))
                            {
                                return 31847;
                            }
                            return 103;
                        case 'I':
                        case 'i':
                            // Any length other than 3 gives 11, so "fi" and "fixx" both give 11
                            // while "fix" gives 100.
                            if (language.Length != 3)
                            {
                                return 11;
                            }
                            return 100;
                        case 'O':
                        case 'o':
                            return 56;
                        case 'R':
                        case 'r':
                            return 12;
                        case 'Y':
                        case 'y':
                            return 98;
                        default:
                            return 0;
                    }
                case 'G':
                case 'g':
                    switch (language[1])
                    {
                        case 'D':
                        case 'd':
                            return 145;
                        case 'L':
                        case 'l':
                            return 86;
                        case 'N':
                        case 'n':
                            return 116;
                        case 'S':
                        case 's':
                            return 132;
                        case 'U':
                        case 'u':
                            return 71;
                        default:
                            return 0;
                    }
                case 'H':
                case 'h':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            // Three-character names are settled before the script is read, so
                            // "hax" returns 117 whatever the script. Names of any other length
                            // reach the script test, which chooses 31848 or 104.
                            if (language.Length == 3)
                            {
                                return 117;
                            }
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301456576)))
                            {
                                return 31848;
                            }
                            return 104;
                        case 'E':
                        case 'e':
                            return 13;
                        case 'I':
                        case 'i':
                            return 57;
                        case 'R':
                        case 'r':
                            return 26;
                        case 'U':
                        case 'u':
                            return 14;
                        case 'Y':
                        case 'y':
                            return 43;
                        default:
                            return 0;
                    }
                case 'I':
                case 'i':
                    switch (language[1])
                    {
                        case 'B':
                        case 'b':
                            return 105;
                        case 'D':
                        case 'd':
                            return 33;
                        case 'G':
                        case 'g':
                            return 112;
                        case 'I':
                        case 'i':
                            return 120;
                        case 'S':
                        case 's':
                            return 15;
                        case 'T':
                        case 't':
                            return 16;
                        case 'U':
                        case 'u':
                            // Any non-empty script changes the result: a pass against the key
                            // gives 30813, any other script 31837. Only a missing or empty script
                            // gives 93, and all three codes have low byte 93.
                            if (!string.IsNullOrEmpty(script))
                            {
                                if (StringHelper.bfha(script, StringTable.xjd(-301453560)))
                                {
                                    return 30813;
                                }
                                return 31837;
                            }
                            return 93;
                        default:
                            return 0;
                    }
                // The second character is not inspected for 'j', nor for 'w', 'x' and 'y' below.
                // Any language of two or more characters starting with that letter returns the
                // fixed code.
                case 'J':
                case 'j':
                    return 17;
                case 'K':
                case 'k':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 55;
                        case 'K':
                        case 'k':
                            return 63;
                        case 'L':
                        case 'l':
                            return 111;
                        case 'M':
                        case 'm':
                            return 83;
                        case 'N':
                        case 'n':
                            return 75;
                        case 'O':
                        case 'o':
                            // "ko" and "koxx" give 18; only exactly three characters give 87.
                            if (language.Length != 3)
                            {
                                return 18;
                            }
                            return 87;
                        case 'R':
                        case 'r':
                            return 113;
                        case 'S':
                        case 's':
                            // 'ks' and 'ku' test the script against the same key, which is also
                            // used for 'pa', 'sd' and in one region branch. Here a pass gives
                            // 1120, otherwise 96.
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301454000)))
                            {
                                return 1120;
                            }
                            return 96;
                        case 'U':
                        case 'u':
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301454000)))
                            {
                                return 31890;
                            }
                            return 146;
                        case 'Y':
                        case 'y':
                            return 64;
                        default:
                            return 0;
                    }
                case 'L':
                case 'l':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 118;
                        case 'B':
                        case 'b':
                            return 110;
                        case 'O':
                        case 'o':
                            return 84;
                        case 'T':
                        case 't':
                            return 39;
                        case 'V':
                        case 'v':
                            return 38;
                        default:
                            return 0;
                    }
                case 'M':
                case 'm':
                    switch (language[1])
                    {
                        case 'I':
                        case 'i':
                            return 129;
                        case 'K':
                        case 'k':
                            return 47;
                        case 'N':
                        case 'n':
                            // Length 3 is checked first and gives 88. Otherwise two script keys
                            // are tried in order, giving 31824 or 30800. A script that matches
                            // neither, or no script, gives 80.
                            if (language.Length == 3)
                            {
                                return 88;
                            }
                            if (!string.IsNullOrEmpty(script))
                            {
                                if (StringHelper.bfha(script, StringTable.xjd(-301456745)))
                                {
                                    return 31824;
                                }
                                if (StringHelper.bfha(script, StringTable.xjd(-301457219)))
                                {
                                    return 30800;
                                }
                            }
                            return 80;
                        case 'O':
                        case 'o':
                            return 124;
                        case 'R':
                        case 'r':
                            return 78;
                        case 'S':
                        case 's':
                            return 62;
                        case 'Y':
                        case 'y':
                            return 85;
                        default:
                            return 0;
                    }
                case 'N':
                case 'n':
                    switch (language[1])
                    {
                        // 'nb' and 'nn' return codes above 30000 directly, with no length or
                        // script check. Both have low byte 20 (31764 & 255 = 20, 30740 & 255 =
                        // 20).
                        case 'B':
                        case 'b':
                            return 31764;
                        case 'E':
                        case 'e':
                            return 97;
                        case 'L':
                        case 'l':
                            return 19;
                        case 'N':
                        case 'n':
                            return 30740;
                        case 'O':
                        case 'o':
                            return 20;
                        case 'S':
                        case 's':
                            return 108;
                        default:
                            return 0;
                    }
                case 'O':
                case 'o':
                    switch (language[1])
                    {
                        case 'C':
                        case 'c':
                            return 130;
                        case 'M':
                        case 'm':
                            return 114;
                        case 'R':
                        case 'r':
                            return 72;
                        default:
                            return 0;
                    }
                case 'P':
                case 'p':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            // Same shape as 'ha': length 3 gives 121, otherwise the script selects
                            // 31814 or 70.
                            if (language.Length == 3)
                            {
                                return 121;
                            }
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301454000)))
                            {
                                return 31814;
                            }
                            return 70;
                        case 'L':
                        case 'l':
                            return 21;
                        case 'S':
                        case 's':
                            return 99;
                        case 'T':
                        case 't':
                            return 22;
                        default:
                            return 0;
                    }
                case 'Q':
                case 'q':
                    // Unlike the other letters, 'q' passes the whole language to StringHelper.bfha
                    // against code 107's key before any script test, giving 107. Failing that, the
                    // script selects 31878 or 134.
                    if (StringHelper.bfha(language, StringTable.xjd(-301455205)))
                    {
                        return 107;
                    }
                    if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301456576)))
                    {
                        return 31878;
                    }
                    return 134;
                case 'R':
                case 'r':
                    switch (language[1])
                    {
                        case 'M':
                        case 'm':
                            return 23;
                        case 'O':
                        case 'o':
                            return 24;
                        case 'U':
                        case 'u':
                            return 25;
                        case 'W':
                        case 'w':
                            return 135;
                        default:
                            return 0;
                    }
                case 'S':
                case 's':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            // Any length other than 3 gives 79; exactly three characters give 133.
                            if (language.Length != 3)
                            {
                                return 79;
                            }
                            return 133;
                        case 'D':
                        case 'd':
                            // Script key shared with 'ks', 'ku' and 'pa': a pass gives 31833,
                            // whose low byte is 89, otherwise 89.
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301454000)))
                            {
                                return 31833;
                            }
                            return 89;
                        case 'I':
                        case 'i':
                            return 91;
                        case 'K':
                        case 'k':
                            return 27;
                        case 'L':
                        case 'l':
                            return 36;
                        case 'O':
                        case 'o':
                            return 119;
                        case 'Q':
                        case 'q':
                            return 28;
                        case 'R':
                        case 'r':
                            // 'sr' returns 3098 here, the same code that a script test selects in
                            // one region branch.
                            return 3098;
                        case 'T':
                        case 't':
                            return 48;
                        case 'V':
                        case 'v':
                            return 29;
                        case 'W':
                        case 'w':
                            return 65;
                        case 'Y':
                        case 'y':
                            return 90;
                        default:
                            return 0;
                    }
                case 'T':
                case 't':
                    switch (language[1])
                    {
                        case 'A':
                        case 'a':
                            return 73;
                        case 'E':
                        case 'e':
                            return 74;
                        case 'G':
                        case 'g':
                            // This is the third script key, shared with 'mn' and 'uz'. A pass
                            // picks 31784 here, otherwise 40.
                            if (!string.IsNullOrEmpty(script) && StringHelper.bfha(script, StringTable.xjd(-301457219)))
                            {
                                return 31784;
                            }
                            return 40;
                        case 'H':
                        case 'h':
                            return 30;
                        case 'I':
                        case 'i':
                            return 115;
                        case 'K':
                        case 'k':
                            return 66;
                        case 'N':
                        case 'n':
                            return 50;
                        case 'R':
                        case 'r':
                            return 31;
                        case 'S':
                        case 's':
                            return 49;
                        case 'T':
                        case 't':
                            return 68;
                        case 'Z':
                        case 'z':
                            // As with 'iu', any non-empty script changes the result: the key here
                            // gives 30815, any other script 31839, and no script gives 95.
                            if (!string.IsNullOrEmpty(script))
                            {
                                if (StringHelper.bfha(script, StringTable.xjd(-301457238)))
                                {
                                    return 30815;
                                }
                                return 31839;
                            }
                            return 95;
                        default:
                            return 0;
                    }
                case 'U':
                case 'u':
                    switch (language[1])
                    {
                        case 'G':
                        case 'g':
                            return 128;
                        case 'K':
                        case 'k':
                            return 34;
                        case 'R':
                        case 'r':
                            return 32;
                        case 'Z':
                        case 'z':
                            // Two script tests run in order. The key shared with 'mn' and 'tg'
                            // gives 30787, the key shared with 'ff', 'ha' and 'q' gives 31811, and
                            // otherwise the result is 67. Both larger codes have low byte 67
                            // (30787 & 255 = 67).
                            if (!string.IsNullOrEmpty(script))
                            {
                                if (StringHelper.bfha(script, StringTable.xjd(-301457219)))
                                {
                                    return 30787;
                                }
                                if (StringHelper.bfha(script, StringTable.xjd(-301456576)))
                                {
                                    return 31811;
                                }
                            }
                            return 67;
                        default:
                            return 0;
                    }
                case 'V':
                case 'v':
                    switch (language[1])
                    {
                        case 'I':
                        case 'i':
                            return 42;
                        case 'E':
                        case 'e':
                            return 51;
                        default:
                            return 0;
                    }
                case 'W':
                case 'w':
                    return 136;
                case 'X':
                case 'x':
                    return 52;
                case 'Y':
                case 'y':
                    return 106;
                case 'Z':
                case 'z':
                    switch (language[1])
                    {
                        // 'zh' returns 30724 directly, whatever the script. The codes 4 and 31748
                        // are reachable only through the region chain.
                        case 'H':
                        case 'h':
                            return 30724;
                        case 'U':
                        case 'u':
                            return 53;
                        default:
                            return 0;
                    }
            }
        }
        // 0 means neither stage matched. CultureNameToLcid passes it back for empty or unmatched
        // names, and GetCultureName has no entry for it.
        return 0;
    }
}
