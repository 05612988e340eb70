/*
 * Translates numeric locale codes, kept as shorts, to and from culture names such as "en-US",
 * CountryCode members and text typeface categories. The named constants are the shared vocabulary:
 * GetCultureName, GetCountryCode and the GetLangCode overloads switch or branch on them, while
 * IsLatin, IsEa and ToTextypfaceType test literal numbers instead. GetLangCode(string) splits a
 * culture name into language, variant and country and hands them to the three-argument overload,
 * which accepts every name GetCultureName produces, so the two round-trip. GetProximateValidCode
 * relies on GetCultureName returning null to find the nearest named code. The class holds no
 * mutable state, so no call order matters.
 */
using System;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.Format
{
    /// <summary>
    /// All members are compile-time constants or static methods. The switches below use these
    /// fields as case labels, and C# forbids duplicate labels, so giving a new field the same value
    /// as an existing one and adding it to any of those switches fails to compile.
    /// </summary>
    internal class LangCode
    {
        /// <summary>
        /// Zero is the value every lookup here uses for "nothing found": GetProximateValidCode,
        /// GetLangCode(CountryCode) and the string overloads return it on failure. GetCultureName
        /// has no case for it, so it maps to null, and GetCountryCode gives Default for it.
        /// </summary>
        public const short Undefined = 0;
        /// <summary>
        /// Neither this nor LocaleTime appears in any lookup here, so GetCultureName returns null
        /// for both and GetProximateValidCode reduces them to 0. As an int, -2048 masked with 4095
        /// gives 2048, and masked with 2047 or 255 gives 0, and none of these has a name.
        /// </summary>
        public const short LocaleDate = -2048; // special id for LocDate
        public const short LocaleTime = -3072; // special id for LocTime
        /// <summary>
        /// Language-only codes and their regional codes share a low byte, which IsSameLanguage and
        /// the last 255 mask in GetProximateValidCode depend on. For example af_ZA 1078 is 4 * 256
        /// + 54, so its low byte is af's 54.
        /// </summary>
        public const short af = 54;
        public const short af_ZA = 1078;
        /// <summary>
        /// The Arabic regional codes differ only above the low byte: ar_SA 1025, ar_IQ 2049 and
        /// ar_EG 3073 all reduce to 1 under &amp; 0xff, so IsSameLanguage reports any pair of them
        /// as the same language.
        /// </summary>
        public const short ar = 1;
        public const short ar_AE = 14337;
        public const short ar_BH = 15361;
        public const short ar_DZ = 5121;
        public const short ar_EG = 3073;
        public const short ar_IQ = 2049;
        public const short ar_JO = 11265;
        public const short ar_KW = 13313;
        public const short ar_LB = 12289;
        public const short ar_LY = 4097;
        public const short ar_MA = 6145;
        public const short ar_OM = 8193;
        public const short ar_QA = 16385;
        public const short ar_SA = 1025;
        public const short ar_SY = 10241;
        public const short ar_TN = 7169;
        public const short ar_YE = 9217;
        /// <summary>
        /// az_AZ_Cyrl and az_AZ_Latn both reduce to az's 44 under the low-byte mask (2092 - 2048
        /// and 1068 - 1024). GetLangCode chooses between them from the script segment of a
        /// three-part name.
        /// </summary>
        public const short az = 44;
        public const short az_AZ_Cyrl = 2092;
        public const short az_AZ_Latn = 1068;
        public const short be = 35;
        public const short be_BY = 1059;
        public const short bg = 2;
        public const short bg_BG = 1026;
        public const short ca = 3;
        public const short ca_ES = 1027;
        public const short cs = 5;
        public const short cs_CZ = 1029;
        public const short da = 6;
        public const short da_DK = 1030;
        public const short de = 7;
        public const short de_AT = 3079;
        public const short de_CH = 2055;
        public const short de_DE = 1031;
        public const short de_LI = 5127;
        public const short de_LU = 4103;
        public const short div = 101;
        public const short div_MV = 1125;
        public const short el = 8;
        public const short el_GR = 1032;
        /// <summary>
        /// IsLatin matches en and most of the English regional codes below by their literal
        /// numbers, not by these fields, so renumbering any of them would silently change that
        /// test.
        /// </summary>
        public const short en = 9;
        public const short en_AU = 3081;
        public const short en_BZ = 10249;
        public const short en_CA = 4105;
        public const short en_CB = 9225;
        public const short en_GB = 2057;
        public const short en_IE = 6153;
        public const short en_IN = 16393;
        public const short en_JM = 8201;
        public const short en_NZ = 5129;
        public const short en_PH = 13321;
        public const short en_SG = 18441;
        public const short en_TT = 11273;
        public const short en_US = 1033;
        public const short en_ZA = 7177;
        public const short en_ZW = 12297;
        public const short es = 10;
        public const short es_AR = 11274;
        public const short es_BO = 16394;
        public const short es_CL = 13322;
        public const short es_CO = 9226;
        public const short es_CR = 5130;
        public const short es_DO = 7178;
        public const short es_EC = 12298;
        public const short es_ES = 3082;
        public const short es_GT = 4106;
        public const short es_HN = 18442;
        public const short es_MX = 2058;
        public const short es_NI = 19466;
        public const short es_PA = 6154;
        public const short es_PE = 10250;
        public const short es_PR = 20490;
        public const short es_PY = 15370;
        public const short es_SV = 17418;
        public const short es_UY = 14346;
        public const short es_VE = 8202;
        public const short et = 37;
        public const short et_EE = 1061;
        public const short eu = 45;
        public const short eu_ES = 1069;
        public const short fo = 56;
        public const short fo_FO = 1080;
        public const short fa = 41;
        public const short fa_IR = 1065;
        public const short fi = 11;
        public const short fi_FI = 1035;
        public const short fr = 12;
        public const short fr_BE = 2060;
        public const short fr_CA = 3084;
        public const short fr_FR = 1036;
        public const short fr_LU = 5132;
        public const short fr_MC = 6156;
        public const short fr_CH = 4108;
        public const short gl = 86;
        public const short gl_ES = 1110;
        public const short gu = 71;
        public const short gu_IN = 1095;
        public const short he = 13;
        public const short he_IL = 1037;
        public const short hi = 57;
        public const short hi_IN = 1081;
        public const short hr = 26;
        public const short hr_HR = 1050;
        public const short hu = 14;
        public const short hu_HU = 1038;
        public const short hy = 43;
        public const short hy_AM = 1067;
        public const short id = 33;
        public const short id_ID = 1057;
        public const short is_ = 15;
        public const short is_IS = 1039;
        public const short it = 16;
        public const short it_CH = 2064;
        public const short it_IT = 1040;
        public const short ja = 17;
        public const short ja_JP = 1041;
        public const short ka = 55;
        public const short ka_GE = 1079;
        public const short kk = 63;
        public const short kk_KZ = 1087;
        public const short kn = 75;
        public const short kn_IN = 1099;
        public const short ko = 18;
        public const short ko_KR = 1042;
        public const short kok = 87;
        public const short kok_IN = 1111;
        public const short ky = 64;
        public const short ky_KG = 1088;
        public const short lv = 38;
        public const short lv_LV = 1062;
        public const short lt = 39;
        public const short lt_LT = 1063;
        public const short mk = 47;
        public const short mk_MK = 1071;
        public const short ms = 62;
        public const short ms_BN = 2110;
        public const short ms_MY = 1086;
        public const short mr = 78;
        public const short mr_IN = 1102;
        public const short mn = 80;
        public const short mn_MN = 1104;
        /// <summary>
        /// There is no regional field named for no. nb_NO 1044 and nn_NO 2068 both have low byte
        /// 20, so IsSameLanguage treats either of them as the same language as no.
        /// </summary>
        public const short no = 20;
        public const short nb_NO = 1044;
        public const short nl = 19;
        public const short nl_BE = 2067;
        public const short nl_NL = 1043;
        public const short nn_NO = 2068;
        public const short pa = 70;
        public const short pa_IN = 1094;
        public const short pl = 21;
        public const short pl_PL = 1045;
        public const short pt = 22;
        public const short pt_BR = 1046;
        public const short pt_PT = 2070;
        public const short ro = 24;
        public const short ro_RO = 1048;
        public const short ru = 25;
        public const short ru_RU = 1049;
        public const short sa = 79;
        public const short sa_IN = 1103;
        public const short sk = 27;
        public const short sk_SK = 1051;
        public const short sl = 36;
        public const short sl_SI = 1060;
        public const short sq = 28;
        public const short sq_AL = 1052;
        /// <summary>
        /// The two Serbian codes have low byte 26 (3098 - 3072 and 2074 - 2048), the same as hr, so
        /// IsSameLanguage matches them with hr and hr_HR. There is no Serbian language-only field,
        /// and GetLangCode maps a bare "sr" to sr_SP_Cyrl.
        /// </summary>
        public const short sr_SP_Cyrl = 3098;
        public const short sr_SP_Latn = 2074;
        public const short sv = 29;
        public const short sv_FI = 2077;
        public const short sv_SE = 1053;
        public const short sw = 65;
        public const short sw_KE = 1089;
        public const short syr = 90;
        public const short syr_SY = 1114;
        public const short ta = 73;
        public const short ta_IN = 1097;
        public const short te = 74;
        public const short te_IN = 1098;
        public const short th = 30;
        public const short th_TH = 1054;
        public const short tr = 31;
        public const short tr_TR = 1055;
        public const short tt = 68;
        public const short tt_RU = 1092;
        public const short uk = 34;
        public const short uk_UA = 1058;
        public const short ur = 32;
        public const short ur_PK = 1056;
        public const short uz = 67;
        public const short uz_UZ_Cyrl = 2115;
        public const short uz_UZ_Latn = 1091;
        public const short vi = 42;
        public const short vi_VN = 1066;
        /// <summary>
        /// zh_CHS (4) and zh_CHT (31748 = 124 * 256 + 4) share low byte 4 with every other Chinese
        /// code here, for example zh_CN 2052 - 2048 = 4. All seven Chinese fields are in the IsEa
        /// set.
        /// </summary>
        public const short zh_CN = 2052;
        public const short zh_CHS = 4;
        public const short zh_CHT = 31748;
        public const short zh_HK = 3076;
        public const short zh_MO = 5124;
        public const short zh_SG = 4100;
        public const short zh_TW = 1028;
        public const short zu = 1077;


        /// <summary>
        /// Returns true only for the sixteen literal values listed, which are en, fourteen English
        /// regional codes and tr_TR. Any other value, including 0 and the negative special ids,
        /// gives false. The cases are numbers rather than the constants above, so they do not
        /// follow a change to a field's value.
        /// </summary>
        public static bool IsLatin(int code)
        {
            switch (code)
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
            }

            return false;
        }

        /// <summary>
        /// Returns true for eleven literal values: zh_CHS 4, ja 17, ko 18, ja_JP, ko_KR and the six
        /// other Chinese regional codes. It returns false for everything else. ToTextypfaceType
        /// tests the same eleven values, so the two lists must be edited together to stay
        /// consistent.
        /// </summary>
        public static bool IsEa(int code)
        {
            switch (code)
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
            }

            return false;
        }

        /// <summary>
        /// Returns EastAsian for exactly the values IsEa accepts and Latin for everything else, so
        /// unknown codes, 0 and the negative special ids all fall back to Latin. No branch returns
        /// any other TextTypefaceType member.
        /// </summary>
        internal static TextTypefaceType ToTextypfaceType(int lan)
        {
            switch (lan)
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
                    return TextTypefaceType.EastAsian;
            }

            return TextTypefaceType.Latin;
        }

        /// <summary>
        /// Compares only the low eight bits of both codes, so the regional and language-only codes
        /// of one language match. en_US 1033 &amp; 0xff = 9 and en_GB 2057 &amp; 0xff = 9 give
        /// true, while en_US against fr_FR 1036 (low byte 12) gives false. Negative ids reduce the
        /// same way: LocaleDate and LocaleTime both give 0 and so match Undefined.
        /// </summary>
        public static bool IsSameLanguage(short codeExpected, short codeActual)
        {
            return (codeExpected & 0xff) == (codeActual & 0xff);
        }

        /// <summary>
        /// Returns code itself when GetCultureName knows it. Otherwise it retries with narrower
        /// masks of the low bits, 12 bits, then 11, then 8, and returns the first masked value that
        /// has a name, or 0 when none does, so the result is always a named code or 0. Example:
        /// 3093 has no name, 3093 &amp; 4095 is still 3093, and 3093 &amp; 2047 is 1045, which
        /// GetCultureName maps to "pl-PL", so 1045 is returned.
        /// </summary>
        public static short GetProximateValidCode(short code)
        {
            // Known codes, including language-only ones such as 9, come back unchanged. Zero and
            // the negative special ids have no name and go through the fallbacks.
            if ((GetCultureName(code)) != null)
            {
                return code;
            }
            else
            {
                // Masking with 4095 keeps the low twelve bits. 17417 has no name, but 17417 & 4095
                // = 1033 ("en-US"), so 1033 is returned here. The masked value lies in 0..4095, so
                // Convert.ToInt16 cannot overflow, and a negative input becomes non-negative.
                short code1 = Convert.ToInt16(code & 4095);
                if ((GetCultureName(code1)) != null)
                {
                    return code1;
                }
                else
                {
                    // Reached when the twelve-bit value is unknown too. Clearing bit 11 as well
                    // turns 3093 into 1045, for example.
                    code1 = Convert.ToInt16(code & 2047);
                    if ((GetCultureName(code1)) != null)
                    {
                        return code1;
                    }
                    else
                    {
                        // The last fallback keeps only the low byte, the part IsSameLanguage
                        // compares. For 1300, neither the value nor its 12-bit or 11-bit mask has
                        // a name, but 1300 & 255 = 20 names "no", so 20 is returned.
                        code1 = Convert.ToInt16(code & 255);
                        if ((GetCultureName(code1)) != null)
                        {
                            return code1;
                        }
                        else
                        {
                            // Reached for 0, for the special negative ids and for any value whose
                            // low byte also has no name. LocaleTime -3072 masks to 1024, then
                            // 1024, then 0, and none of these is named.
                            return 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the culture name for each named code and null for anything else, including
        /// Undefined and the special negative ids. GetProximateValidCode treats null as unknown, so
        /// giving a new value a name also changes what that method accepts. Names for script
        /// variants use language-script-country order, for example "az-Cyrl-AZ", which
        /// GetLangCode(string) parses with the country last.
        /// </summary>
        public static string GetCultureName(short code)
        {
            switch (code)
            {
                // The cases are grouped by language rather than by value. Each field listed must
                // hold a distinct value, since duplicate case labels do not compile.
                case af:
                    return "af";
                case af_ZA:
                    return "af-ZA";
                case sq:
                    return "sq";
                case sq_AL:
                    return "sq-AL";
                case ar:
                    return "ar";
                case ar_DZ:
                    return "ar-DZ";
                case ar_BH:
                    return "ar-BH";
                case ar_EG:
                    return "ar-EG";
                case ar_IQ:
                    return "ar-IQ";
                case ar_JO:
                    return "ar-JO";
                case ar_KW:
                    return "ar-KW";
                case ar_LB:
                    return "ar-LB";
                case ar_LY:
                    return "ar-LY";
                case ar_MA:
                    return "ar-MA";
                case ar_OM:
                    return "ar-OM";
                case ar_QA:
                    return "ar-QA";
                case ar_SA:
                    return "ar-SA";
                case ar_SY:
                    return "ar-SY";
                case ar_TN:
                    return "ar-TN";
                case ar_AE:
                    return "ar-AE";
                case ar_YE:
                    return "ar-YE";
                case hy:
                    return "hy";
                case hy_AM:
                    return "hy-AM";
                case az:
                    return "az";
                // These names put the script between language and country. GetLangCode(string)
                // reads that middle segment as the variant, so "az-Cyrl-AZ" parses back to
                // az_AZ_Cyrl and "az-Latn-AZ" to az_AZ_Latn.
                case az_AZ_Cyrl:
                    return "az-Cyrl-AZ";
                case az_AZ_Latn:
                    return "az-Latn-AZ";
                case eu:
                    return "eu";
                case eu_ES:
                    return "eu-ES";
                case be:
                    return "be";
                case be_BY:
                    return "be-BY";
                case bg:
                    return "bg";
                case bg_BG:
                    return "bg-BG";
                case ca:
                    return "ca";
                case ca_ES:
                    return "ca-ES";
                case zh_HK:
                    return "zh-HK";
                case zh_MO:
                    return "zh-MO";
                case zh_CN:
                    return "zh-CN";
                // zh_CHS and zh_CHT use the three-letter regions "CHS" and "CHT".
                // GetLangCode(string) takes these as the country segment and has explicit branches
                // for both, so the names parse back to 4 and 31748.
                case zh_CHS:
                    return "zh-CHS";
                case zh_SG:
                    return "zh-SG";
                case zh_TW:
                    return "zh-TW";
                case zh_CHT:
                    return "zh-CHT";
                case hr:
                    return "hr";
                case hr_HR:
                    return "hr-HR";
                case cs:
                    return "cs";
                case cs_CZ:
                    return "cs-CZ";
                case da:
                    return "da";
                case da_DK:
                    return "da-DK";
                case div:
                    return "div";
                case div_MV:
                    return "div-MV";
                case nl:
                    return "nl";
                case nl_BE:
                    return "nl-BE";
                case nl_NL:
                    return "nl-NL";
                case en:
                    return "en";
                case en_AU:
                    return "en-AU";
                case en_BZ:
                    return "en-BZ";
                case en_CA:
                    return "en-CA";
                case en_CB:
                    return "en-CB";
                case en_IE:
                    return "en-IE";
                case en_IN:
                    return "en-IN";
                case en_JM:
                    return "en-JM";
                case en_NZ:
                    return "en-NZ";
                case en_PH:
                    return "en-PH";
                case en_ZA:
                    return "en-ZA";
                case en_TT:
                    return "en-TT";
                case en_GB:
                    return "en-GB";
                case en_US:
                    return "en-US";
                case en_ZW:
                    return "en-ZW";
                case en_SG:
                    return "en-SG";
                case et:
                    return "et";
                case et_EE:
                    return "et-EE";
                case fo:
                    return "fo";
                case fo_FO:
                    return "fo-FO";
                case fa:
                    return "fa";
                case fa_IR:
                    return "fa-IR";
                case fi:
                    return "fi";
                case fi_FI:
                    return "fi-FI";
                case fr:
                    return "fr";
                case fr_BE:
                    return "fr-BE";
                case fr_CA:
                    return "fr-CA";
                case fr_FR:
                    return "fr-FR";
                case fr_LU:
                    return "fr-LU";
                case fr_MC:
                    return "fr-MC";
                case fr_CH:
                    return "fr-CH";
                case gl:
                    return "gl";
                case gl_ES:
                    return "gl-ES";
                case ka:
                    return "ka";
                case ka_GE:
                    return "ka-GE";
                case de:
                    return "de";
                case de_AT:
                    return "de-AT";
                case de_DE:
                    return "de-DE";
                case de_LI:
                    return "de-LI";
                case de_LU:
                    return "de-LU";
                case de_CH:
                    return "de-CH";
                case el:
                    return "el";
                case el_GR:
                    return "el-GR";
                case gu:
                    return "gu";
                case gu_IN:
                    return "gu-IN";
                case he:
                    return "he";
                case he_IL:
                    return "he-IL";
                case hi:
                    return "hi";
                case hi_IN:
                    return "hi-IN";
                case hu:
                    return "hu";
                case hu_HU:
                    return "hu-HU";
                case @is_:
                    return "is";
                case is_IS:
                    return "is-IS";
                case id:
                    return "id";
                case id_ID:
                    return "id-ID";
                case it:
                    return "it";
                case it_IT:
                    return "it-IT";
                case it_CH:
                    return "it-CH";
                case ja:
                    return "ja";
                case ja_JP:
                    return "ja-JP";
                case kn:
                    return "kn";
                case kn_IN:
                    return "kn-IN";
                case kk:
                    return "kk";
                case kk_KZ:
                    return "kk-KZ";
                case kok:
                    return "kok";
                case kok_IN:
                    return "kok-IN";
                case ko:
                    return "ko";
                case ko_KR:
                    return "ko-KR";
                case ky:
                    return "ky";
                case ky_KG:
                    return "ky-KG";
                case lv:
                    return "lv";
                case lv_LV:
                    return "lv-LV";
                case lt:
                    return "lt";
                case lt_LT:
                    return "lt-LT";
                case mk:
                    return "mk";
                case mk_MK:
                    return "mk-MK";
                case ms:
                    return "ms";
                case ms_BN:
                    return "ms-BN";
                case ms_MY:
                    return "ms-MY";
                case mr:
                    return "mr";
                case mr_IN:
                    return "mr-IN";
                case mn:
                    return "mn";
                case mn_MN:
                    return "mn-MN";
                // no, nb_NO and nn_NO all produce names GetLangCode can parse back. "no" goes
                // through the language list, and "nb-NO" and "nn-NO" go through the NO branch,
                // which picks nb only when the language is "nb".
                case no:
                    return "no";
                case nb_NO:
                    return "nb-NO";
                case nn_NO:
                    return "nn-NO";
                case pl:
                    return "pl";
                case pl_PL:
                    return "pl-PL";
                case pt:
                    return "pt";
                case pt_BR:
                    return "pt-BR";
                case pt_PT:
                    return "pt-PT";
                case pa:
                    return "pa";
                case pa_IN:
                    return "pa-IN";
                case ro:
                    return "ro";
                case ro_RO:
                    return "ro-RO";
                case ru:
                    return "ru";
                case ru_RU:
                    return "ru-RU";
                case sa:
                    return "sa";
                case sa_IN:
                    return "sa-IN";
                // The Serbian names use "SP" as the country segment, which the SP branch of
                // GetLangCode matches. That branch chooses Cyrillic only when the middle segment
                // is "cyrl" in any letter case.
                case sr_SP_Cyrl:
                    return "sr-Cyrl-SP";
                case sr_SP_Latn:
                    return "sr-Latn-SP";
                case sk:
                    return "sk";
                case sk_SK:
                    return "sk-SK";
                case sl:
                    return "sl";
                case sl_SI:
                    return "sl-SI";
                case es:
                    return "es";
                case es_AR:
                    return "es-AR";
                case es_BO:
                    return "es-BO";
                case es_CL:
                    return "es-CL";
                case es_CO:
                    return "es-CO";
                case es_CR:
                    return "es-CR";
                case es_DO:
                    return "es-DO";
                case es_EC:
                    return "es-EC";
                case es_SV:
                    return "es-SV";
                case es_GT:
                    return "es-GT";
                case es_HN:
                    return "es-HN";
                case es_MX:
                    return "es-MX";
                case es_NI:
                    return "es-NI";
                case es_PA:
                    return "es-PA";
                case es_PY:
                    return "es-PY";
                case es_PE:
                    return "es-PE";
                case es_PR:
                    return "es-PR";
                case es_ES:
                    return "es-ES";
                case es_UY:
                    return "es-UY";
                case es_VE:
                    return "es-VE";
                case sw:
                    return "sw";
                case sw_KE:
                    return "sw-KE";
                case sv:
                    return "sv";
                case sv_FI:
                    return "sv-FI";
                case sv_SE:
                    return "sv-SE";
                case syr:
                    return "syr";
                case syr_SY:
                    return "syr-SY";
                case ta:
                    return "ta";
                case ta_IN:
                    return "ta-IN";
                case tt:
                    return "tt";
                case tt_RU:
                    return "tt-RU";
                case te:
                    return "te";
                case te_IN:
                    return "te-IN";
                case th:
                    return "th";
                case th_TH:
                    return "th-TH";
                case tr:
                    return "tr";
                case tr_TR:
                    return "tr-TR";
                case uk:
                    return "uk";
                case uk_UA:
                    return "uk-UA";
                case ur:
                    return "ur";
                case ur_PK:
                    return "ur-PK";
                case uz:
                    return "uz";
                case uz_UZ_Cyrl:
                    return "uz-Cyrl-UZ";
                case uz_UZ_Latn:
                    return "uz-Latn-UZ";
                case vi:
                    return "vi";
                case vi_VN:
                    return "vi-VN";
                case zu:
                    return "zu";
            }

            // Null also comes back for every value not listed above, so callers such as
            // GetProximateValidCode must check for it before use.
            return null;
        }

        /// <summary>
        /// Maps a CountryCode to one regional code for that country and returns 0 for Default and
        /// for any member without a case. Every mapped country except LatinAmeric comes back as the
        /// same member through GetCountryCode. LatinAmeric shares en_US with USA and so comes back
        /// as USA.
        /// </summary>
        public static short GetLangCode(CountryCode country)
        {
            switch (country)
            {
                case CountryCode.USA:
                    return en_US;
                case CountryCode.Canada:
                    return en_CA;
                // LatinAmeric reuses en_US, which is why GetCountryCode cannot tell it apart from
                // USA.
                case CountryCode.LatinAmeric:
                    return en_US;
                case CountryCode.Russia:
                    return ru_RU;
                case CountryCode.Egypt:
                    return ar_EG;
                case CountryCode.Greece:
                    return el_GR;
                case CountryCode.Netherlands:
                    return nl_NL;
                case CountryCode.Belgium:
                    return nl_BE;
                case CountryCode.France:
                    return fr_FR;
                case CountryCode.Spain:
                    return es_ES;
                case CountryCode.Hungary:
                    return hu_HU;
                case CountryCode.Italy:
                    return it_IT;
                // Switzerland resolves to the German Swiss code, while the culture-name path can
                // also give fr_CH or it_CH for "CH". Only de_CH maps back to Switzerland in
                // GetCountryCode.
                case CountryCode.Switzerland:
                    return de_CH;
                case CountryCode.Austria:
                    return de_AT;
                case CountryCode.UnitedKingdom:
                    return en_GB;
                case CountryCode.Denmark:
                    return da_DK;
                case CountryCode.Sweden:
                    return sv_SE;
                case CountryCode.Norway:
                    return nb_NO;
                case CountryCode.Poland:
                    return pl_PL;
                case CountryCode.Germany:
                    return de_DE;
                case CountryCode.Mexico:
                    return es_MX;
                case CountryCode.Brazil:
                    return pt_BR;
                case CountryCode.Australia:
                    return en_AU;
                case CountryCode.NewZealand:
                    return en_NZ;
                case CountryCode.Thailand:
                    return th_TH;
                case CountryCode.Japan:
                    return ja_JP;
                case CountryCode.SouthKorea:
                    return ko_KR;
                case CountryCode.VietNam:
                    return vi_VN;
                case CountryCode.China:
                    return zh_CN;
                case CountryCode.Turkey:
                    return tr_TR;
                case CountryCode.India:
                    return en_IN;
                case CountryCode.Algeria:
                    return ar_DZ;
                case CountryCode.Morocco:
                    return ar_MA;
                case CountryCode.Libya:
                    return ar_LY;
                case CountryCode.Portugal:
                    return pt_PT;
                case CountryCode.Iceland:
                    return is_IS;
                case CountryCode.Finland:
                    return fi_FI;
                case CountryCode.Czech:
                    return cs_CZ;
                case CountryCode.Taiwan:
                    return zh_TW;
                case CountryCode.Lebanon:
                    return ar_LB;
                case CountryCode.Jordan:
                    return ar_JO;
                case CountryCode.Syria:
                    return ar_SY;
                case CountryCode.Iraq:
                    return ar_IQ;
                case CountryCode.Kuwait:
                    return ar_KW;
                case CountryCode.Saudi:
                    return ar_SA;
                case CountryCode.UnitedArabEmirates:
                    return ar_AE;
                case CountryCode.Israel:
                    return he_IL;
                case CountryCode.Qatar:
                    return ar_QA;
                case CountryCode.Iran:
                    return fa_IR;
                // Default and any unlisted value, including an integer cast to CountryCode that
                // names no member, land here and give 0, which GetCultureName has no name for.
                case CountryCode.Default:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps a code back to a country. Besides the regional code each country uses, many
        /// language-only codes such as ru, fr or ja map to that country too. Regional codes that
        /// GetLangCode(CountryCode) never produces, such as fr_BE or en_ZA, give Default, and so
        /// does 0, which has no case.
        /// </summary>
        public static CountryCode GetCountryCode(short code)
        {
            switch (code)
            {
                case en_US:
                    return CountryCode.USA;
                case en_CA:
                    return CountryCode.Canada;

                // The bare language code maps to the same country as its main regional code, so a
                // code reduced to its low byte by GetProximateValidCode still yields a country: 25
                // and 1049 both give Russia.
                case ru:
                case ru_RU:
                    return CountryCode.Russia;
                case ar_EG:
                    return CountryCode.Egypt;

                case el:
                case el_GR:
                    return CountryCode.Greece;
                // nl maps to Netherlands, not Belgium, even though nl_NL and nl_BE (2067 - 2048 =
                // 19) both share its low byte 19.
                case nl:
                case nl_NL:
                    return CountryCode.Netherlands;
                case nl_BE:
                    return CountryCode.Belgium;
                case fr:
                case fr_FR:
                    return CountryCode.France;
                case es:
                case es_ES:
                    return CountryCode.Spain;
                case hu:
                case hu_HU:
                    return CountryCode.Hungary;
                case it:
                case it_IT:
                    return CountryCode.Italy;
                // de maps to Germany. de_CH and de_AT map to their own countries, while de_LI and
                // de_LU fall through to Default.
                case de:
                case de_DE:
                    return CountryCode.Germany;
                case de_CH:
                    return CountryCode.Switzerland;
                case de_AT:
                    return CountryCode.Austria;
                case en_GB:
                    return CountryCode.UnitedKingdom;
                case da_DK:
                    return CountryCode.Denmark;
                case sv_SE:
                    return CountryCode.Sweden;
                case nb_NO:
                    return CountryCode.Norway;
                case pl_PL:
                    return CountryCode.Poland;
                case es_MX:
                    return CountryCode.Mexico;
                case pt_BR:
                    return CountryCode.Brazil;
                case en_AU:
                    return CountryCode.Australia;
                case en_NZ:
                    return CountryCode.NewZealand;
                case th_TH:
                    return CountryCode.Thailand;
                case ja:
                case ja_JP:
                    return CountryCode.Japan;
                case ko:
                case ko_KR:
                    return CountryCode.SouthKorea;
                case vi:
                case vi_VN:
                    return CountryCode.VietNam;
                // Among the Chinese codes, only zh_CN and zh_TW have a country. zh_CHS, zh_CHT,
                // zh_HK, zh_MO and zh_SG give Default.
                case zh_CN:
                    return CountryCode.China;
                case tr:
                case tr_TR:
                    return CountryCode.Turkey;
                case en_IN:
                    return CountryCode.India;
                case ar_DZ:
                    return CountryCode.Algeria;
                case ar_MA:
                    return CountryCode.Morocco;
                case ar_LY:
                    return CountryCode.Libya;
                // pt maps to Portugal, so pt_BR 1046 and pt 22 give different countries even
                // though 1046 & 0xff = 22.
                case pt:
                case pt_PT:
                    return CountryCode.Portugal;
                case is_:
                case is_IS:
                    return CountryCode.Iceland;
                case fi:
                case fi_FI:
                    return CountryCode.Finland;
                case cs:
                case cs_CZ:
                    return CountryCode.Czech;
                case zh_TW:
                    return CountryCode.Taiwan;
                case ar_LB:
                    return CountryCode.Lebanon;
                case ar_JO:
                    return CountryCode.Jordan;
                case ar_SY:
                    return CountryCode.Syria;
                case ar_IQ:
                    return CountryCode.Iraq;
                case ar_KW:
                    return CountryCode.Kuwait;
                case ar_SA:
                    return CountryCode.Saudi;
                case ar_AE:
                    return CountryCode.UnitedArabEmirates;
                case he_IL:
                    return CountryCode.Israel;
                case ar_QA:
                    return CountryCode.Qatar;
                case fa_IR:
                    return CountryCode.Iran;
                // Also catches 0, the negative special ids and every language-only code not
                // listed, such as en, ar, sv or zh_CHS.
                default:
                    return CountryCode.Default;
            }
        }

        /// <summary>
        /// Splits a culture name on its first two hyphens and passes language, country and variant
        /// to the three-argument overload. One segment means language only, two mean language and
        /// country, and three mean language, variant and country in that order. So "en" gives 9,
        /// "en-GB" gives 2057 and "uz-Cyrl-UZ" gives 2115. Every non-null string GetCultureName
        /// returns parses back to the code it came from.
        /// </summary>
        public static short GetLangCode(string cultureName)
        {
            short lcid;
            // A null name throws NullReferenceException here. An empty name has no hyphen and ends
            // as 0, because both lang and country are then empty.
            int index1 = cultureName.IndexOf('-');
            if (index1 < 0)
            {
                lcid = GetLangCode(cultureName, null, null);
            }
            else
            {
                // Searching from index1 + 1 finds a second hyphen only after the first one. In the
                // three-part case the country is everything after the second hyphen, so "a-b-c-d"
                // passes "c-d", which matches no country and falls back to the language.
                int index2 = cultureName.IndexOf('-', index1 + 1);
                if (index2 < 0)
                {
                    // A trailing hyphen, as in "en-", gives an empty country, which the
                    // three-argument overload skips, so the result is the language code 9.
                    lcid = GetLangCode(cultureName.Substring(0, index1), cultureName.Substring(index1 + 1), null);
                }
                else
                    lcid = GetLangCode(cultureName.Substring(0, index1), cultureName.Substring(index2 + 1),
                        cultureName.Substring(index1 + 1, index2 - index1 - 1));
            }

            return lcid;
        }

        /// <summary>
        /// Resolves a code in two stages. A non-empty country is upper-cased and matched first.
        /// Most countries return one fixed code, while countries shared by several languages check
        /// lang or variant and otherwise fall back to a default: ("fr","CA") gives fr_CA and
        /// ("xx","CA") gives en_CA. When the country is null, empty or unknown, lang is lower-cased
        /// and matched instead, and a lang that matches nothing gives 0. lang and variant may be
        /// null, because every branch checks them before use.
        /// </summary>
        public static short GetLangCode(String lang, String country, String variant)
        {
            // A known country always wins over lang. ("de","US") returns en_US, because the US
            // branch ignores lang entirely.
            if (!String.IsNullOrEmpty(country))
            {
                // Upper-casing lets "gb" and "Gb" match "GB". The Equals calls compare ordinally,
                // so no other normalisation happens.
                country = country.ToUpper();
                if (country.Equals("AE"))
                {
                    return ar_AE;
                }
                else if (country.Equals("AL"))
                {
                    return sq_AL;
                }
                else if (country.Equals("AM"))
                {
                    return hy_AM;
                }
                else if (country.Equals("AR"))
                {
                    return es_AR;
                }
                else if (country.Equals("AT"))
                {
                    return de_AT;
                }
                else if (country.Equals("AU"))
                {
                    return en_AU;
                }
                else if (country.Equals("AZ"))
                {
                    // The variant is compared lower-cased, so "Cyrl", "CYRL" and "cyrl" all select
                    // the Cyrillic code. Any other variant, or none as in a two-part "az-AZ",
                    // gives the Latin code.
                    if (variant != null && variant.ToLower().Equals("cyrl"))
                    {
                        return az_AZ_Cyrl;
                    }
                    return az_AZ_Latn;
                }
                else if (country.Equals("BE"))
                {
                    // Belgium defaults to Dutch. Only lang "fr" switches to fr_BE, so ("de","BE")
                    // and (null,"BE") both give nl_BE.
                    if (lang != null && lang.ToLower().Equals("fr"))
                    {
                        return fr_BE;
                    }
                    else
                    {
                        return nl_BE;
                    }
                }
                else if (country.Equals("BG"))
                {
                    return bg_BG;
                }
                else if (country.Equals("BH"))
                {
                    return ar_BH;
                }
                else if (country.Equals("BN"))
                {
                    return ms_BN;
                }
                else if (country.Equals("BO"))
                {
                    return es_BO;
                }
                else if (country.Equals("BR"))
                {
                    return pt_BR;
                }
                else if (country.Equals("BY"))
                {
                    return be_BY;
                }
                else if (country.Equals("BZ"))
                {
                    return en_BZ;
                }
                else if (country.Equals("CA"))
                {
                    // Canada defaults to English. Only "fr" selects fr_CA.
                    if (lang != null && lang.ToLower().Equals("fr"))
                    {
                        return fr_CA;
                    }
                    else
                    {
                        return en_CA;
                    }
                }
                else if (country.Equals("CB"))
                {
                    return en_CB;
                }
                else if (country.Equals("CH"))
                {
                    // Swiss names pick French or Italian from lang and otherwise German, including
                    // when lang is null or names another language.
                    if (lang != null)
                    {
                        lang = lang.ToLower();
                        if (lang.Equals("fr"))
                        {
                            return fr_CH;
                        }
                        else if (lang.Equals("it"))
                        {
                            return it_CH;
                        }
                    }

                    return de_CH;
                }
                else if (country.Equals("CHS"))
                {
                    // CHS and CHT are the only three-letter country values matched. They come from
                    // the names "zh-CHS" and "zh-CHT".
                    return zh_CHS;
                }
                else if (country.Equals("CHT"))
                {
                    return zh_CHT;
                }
                else if (country.Equals("CL"))
                {
                    return es_CL;
                }
                else if (country.Equals("CN"))
                {
                    return zh_CN;
                }
                else if (country.Equals("CO"))
                {
                    return es_CO;
                }
                else if (country.Equals("CR"))
                {
                    return es_CR;
                }
                else if (country.Equals("CZ"))
                {
                    return cs_CZ;
                }
                else if (country.Equals("DE"))
                {
                    return de_DE;
                }
                else if (country.Equals("DK"))
                {
                    return da_DK;
                }
                else if (country.Equals("DO"))
                {
                    return es_DO;
                }
                else if (country.Equals("DZ"))
                {
                    return ar_DZ;
                }
                else if (country.Equals("EC"))
                {
                    return es_EC;
                }
                else if (country.Equals("EE"))
                {
                    return et_EE;
                }
                else if (country.Equals("EG"))
                {
                    return ar_EG;
                }
                else if (country.Equals("ES"))
                {
                    // Spain checks three regional languages and gives es_ES otherwise, so
                    // ("es","ES"), ("","ES") and ("fr","ES") all return 3082.
                    if (!String.IsNullOrEmpty(lang))
                    {
                        lang = lang.ToLower();
                        if (lang.Equals("ca"))
                        {
                            return ca_ES;
                        }
                        else if (lang.Equals("eu"))
                        {
                            return eu_ES;
                        }
                        else if (lang.Equals("gl"))
                        {
                            return gl_ES;
                        }
                    }

                    return es_ES;
                }
                else if (country.Equals("FI"))
                {
                    // Finland defaults to Finnish. Only "sv" gives sv_FI 2077, which shares low
                    // byte 29 with sv.
                    if (lang != null && lang.ToLower().Equals("sv"))
                    {
                        return sv_FI;
                    }
                    else
                    {
                        return fi_FI;
                    }
                }
                else if (country.Equals("FO"))
                {
                    return fo_FO;
                }
                else if (country.Equals("FR"))
                {
                    return fr_FR;
                }
                else if (country.Equals("GB"))
                {
                    return en_GB;
                }
                else if (country.Equals("GE"))
                {
                    return ka_GE;
                }
                else if (country.Equals("GR"))
                {
                    return el_GR;
                }
                else if (country.Equals("GT"))
                {
                    return es_GT;
                }
                else if (country.Equals("HK"))
                {
                    return zh_HK;
                }
                else if (country.Equals("HN"))
                {
                    return es_HN;
                }
                else if (country.Equals("HR"))
                {
                    return hr_HR;
                }
                else if (country.Equals("HU"))
                {
                    return hu_HU;
                }
                else if (country.Equals("ID"))
                {
                    return id_ID;
                }
                else if (country.Equals("IE"))
                {
                    return en_IE;
                }
                else if (country.Equals("IL"))
                {
                    return he_IL;
                }
                else if (country.Equals("IN"))
                {
                    // India has the most language choices. "en" or an unmatched lang such as "bn"
                    // falls through to en_IN.
                    if (!String.IsNullOrEmpty(lang))
                    {
                        lang = lang.ToLower();
                        if (lang.Equals("gu"))
                        {
                            return gu_IN;
                        }
                        else if (lang.Equals("hi"))
                        {
                            return hi_IN;
                        }
                        else if (lang.Equals("kn"))
                        {
                            return kn_IN;
                        }
                        else if (lang.Equals("kok"))
                        {
                            return kok_IN;
                        }
                        else if (lang.Equals("mr"))
                        {
                            return mr_IN;
                        }
                        else if (lang.Equals("pa"))
                        {
                            return pa_IN;
                        }
                        else if (lang.Equals("sa"))
                        {
                            return sa_IN;
                        }
                        else if (lang.Equals("ta"))
                        {
                            return ta_IN;
                        }
                        else if (lang.Equals("te"))
                        {
                            return te_IN;
                        }
                    }

                    return en_IN;
                }
                else if (country.Equals("IQ"))
                {
                    return ar_IQ;
                }
                else if (country.Equals("IR"))
                {
                    return fa_IR;
                }
                else if (country.Equals("IS"))
                {
                    return is_IS;
                }
                else if (country.Equals("IT"))
                {
                    return it_IT;
                }
                else if (country.Equals("JM"))
                {
                    return en_JM;
                }
                else if (country.Equals("JO"))
                {
                    return ar_JO;
                }
                else if (country.Equals("JP"))
                {
                    return ja_JP;
                }
                else if (country.Equals("KE"))
                {
                    return sw_KE;
                }
                else if (country.Equals("KG"))
                {
                    return ky_KG;
                }
                else if (country.Equals("KR"))
                {
                    return ko_KR;
                }
                else if (country.Equals("KW"))
                {
                    return ar_KW;
                }
                else if (country.Equals("KZ"))
                {
                    return kk_KZ;
                }
                else if (country.Equals("LB"))
                {
                    return ar_LB;
                }
                else if (country.Equals("LI"))
                {
                    return de_LI;
                }
                else if (country.Equals("LT"))
                {
                    return lt_LT;
                }
                else if (country.Equals("LU"))
                {
                    // Luxembourg defaults to German. Only "fr" selects fr_LU.
                    if (lang != null && lang.ToLower().Equals("fr"))
                    {
                        return fr_LU;
                    }
                    else
                    {
                        return de_LU;
                    }
                }
                else if (country.Equals("LV"))
                {
                    return lv_LV;
                }
                else if (country.Equals("LY"))
                {
                    return ar_LY;
                }
                else if (country.Equals("MA"))
                {
                    return ar_MA;
                }
                else if (country.Equals("MC"))
                {
                    return fr_MC;
                }
                else if (country.Equals("MK"))
                {
                    return mk_MK;
                }
                else if (country.Equals("MN"))
                {
                    return mn_MN;
                }
                else if (country.Equals("MO"))
                {
                    return zh_MO;
                }
                else if (country.Equals("MV"))
                {
                    return div_MV;
                }
                else if (country.Equals("MX"))
                {
                    return es_MX;
                }
                else if (country.Equals("MY"))
                {
                    return ms_MY;
                }
                else if (country.Equals("NI"))
                {
                    return es_NI;
                }
                else if (country.Equals("NL"))
                {
                    return nl_NL;
                }
                else if (country.Equals("NO"))
                {
                    // Norway defaults to nn_NO, so ("no","NO") gives 2068 and only ("nb","NO")
                    // gives nb_NO 1044. A bare "no" with no country goes to the language list
                    // instead and gives 20.
                    if (lang != null && lang.ToLower().Equals("nb"))
                    {
                        return nb_NO;
                    }
                    else
                    {
                        return nn_NO;
                    }
                }
                else if (country.Equals("NZ"))
                {
                    return en_NZ;
                }
                else if (country.Equals("OM"))
                {
                    return ar_OM;
                }
                else if (country.Equals("PA"))
                {
                    return es_PA;
                }
                else if (country.Equals("PE"))
                {
                    return es_PE;
                }
                else if (country.Equals("PH"))
                {
                    return en_PH;
                }
                else if (country.Equals("PK"))
                {
                    return ur_PK;
                }
                else if (country.Equals("PL"))
                {
                    return pl_PL;
                }
                else if (country.Equals("PR"))
                {
                    return es_PR;
                }
                else if (country.Equals("PT"))
                {
                    return pt_PT;
                }
                else if (country.Equals("PY"))
                {
                    return es_PY;
                }
                else if (country.Equals("QA"))
                {
                    return ar_QA;
                }
                else if (country.Equals("RO"))
                {
                    return ro_RO;
                }
                else if (country.Equals("RU"))
                {
                    // Russia defaults to ru_RU. Only "tt" selects tt_RU.
                    if (lang != null && lang.ToLower().Equals("tt"))
                    {
                        return tt_RU;
                    }
                    else
                    {
                        return ru_RU;
                    }
                }
                else if (country.Equals("SA"))
                {
                    return ar_SA;
                }
                else if (country.Equals("SE"))
                {
                    return sv_SE;
                }
                else if (country.Equals("SG"))
                {
                    // Singapore defaults to Chinese. Only lang "en" gives en_SG.
                    if (lang != null && lang.ToLower().Equals("en"))
                    {
                        return en_SG;
                    }
                    else
                    {
                        return zh_SG;
                    }
                }
                else if (country.Equals("SI"))
                {
                    return sl_SI;
                }
                else if (country.Equals("SK"))
                {
                    return sk_SK;
                }
                else if (country.Equals("SP"))
                {
                    // As with AZ and UZ, SP needs a "cyrl" variant for the Cyrillic code. A
                    // two-part "sr-SP" has no variant and gives sr_SP_Latn.
                    if (variant != null && variant.ToLower().Equals("cyrl"))
                    {
                        return sr_SP_Cyrl;
                    }
                    return sr_SP_Latn;
                }
                else if (country.Equals("SV"))
                {
                    return es_SV;
                }
                else if (country.Equals("SY"))
                {
                    // Syria defaults to syr_SY. Only "ar" selects ar_SY.
                    if (lang != null && lang.ToLower().Equals("ar"))
                    {
                        return ar_SY;
                    }
                    else
                    {
                        return syr_SY;
                    }
                }
                else if (country.Equals("TH"))
                {
                    return th_TH;
                }
                else if (country.Equals("TN"))
                {
                    return ar_TN;
                }
                else if (country.Equals("TR"))
                {
                    return tr_TR;
                }
                else if (country.Equals("TT"))
                {
                    return en_TT;
                }
                else if (country.Equals("TW"))
                {
                    return zh_TW;
                }
                else if (country.Equals("UA"))
                {
                    return uk_UA;
                }
                else if (country.Equals("US"))
                {
                    return en_US;
                }
                else if (country.Equals("UY"))
                {
                    return es_UY;
                }
                else if (country.Equals("UZ"))
                {
                    // Uzbek follows the same variant rule as AZ and SP, with Latin as the default.
                    if (variant != null && variant.ToLower().Equals("cyrl"))
                    {
                        return uz_UZ_Cyrl;
                    }
                    return uz_UZ_Latn;
                }
                else if (country.Equals("VE"))
                {
                    return es_VE;
                }
                else if (country.Equals("VN"))
                {
                    return vi_VN;
                }
                else if (country.Equals("YE"))
                {
                    return ar_YE;
                }
                else if (country.Equals("ZA"))
                {
                    // South Africa defaults to English. Only "af" selects af_ZA.
                    if (lang != null && lang.ToLower().Equals("af"))
                    {
                        return af_ZA;
                    }
                    else
                    {
                        return en_ZA;
                    }
                }
                else if (country.Equals("ZW"))
                {
                    return en_ZW;
                }
            }

            // Reached with no country, an empty one, or a country none of the branches above
            // matched. For example, ("pt","XX") gives 22 here.
            if (!String.IsNullOrEmpty(lang))
            {
                // Lower-casing lets "EN" and "En" match. Only whole codes match, so "eng" gives 0.
                lang = lang.ToLower();
                if (lang.Equals("af"))
                {
                    return af;
                }
                else if (lang.Equals("ar"))
                {
                    return ar;
                }
                else if (lang.Equals("az"))
                {
                    return az;
                }
                else if (lang.Equals("be"))
                {
                    return be;
                }
                else if (lang.Equals("bg"))
                {
                    return bg;
                }
                else if (lang.Equals("ca"))
                {
                    return ca;
                }
                else if (lang.Equals("cs"))
                {
                    return cs;
                }
                else if (lang.Equals("da"))
                {
                    return da;
                }
                else if (lang.Equals("de"))
                {
                    return de;
                }
                else if (lang.Equals("div"))
                {
                    return div;
                }
                else if (lang.Equals("el"))
                {
                    return el;
                }
                else if (lang.Equals("en"))
                {
                    return en;
                }
                else if (lang.Equals("es"))
                {
                    return es;
                }
                else if (lang.Equals("et"))
                {
                    return et;
                }
                else if (lang.Equals("eu"))
                {
                    return eu;
                }
                else if (lang.Equals("fo"))
                {
                    return fo;
                }
                else if (lang.Equals("fa"))
                {
                    return fa;
                }
                else if (lang.Equals("fi"))
                {
                    return fi;
                }
                else if (lang.Equals("fr"))
                {
                    return fr;
                }
                else if (lang.Equals("gl"))
                {
                    return gl;
                }
                else if (lang.Equals("gu"))
                {
                    return gu;
                }
                else if (lang.Equals("he"))
                {
                    return he;
                }
                else if (lang.Equals("hi"))
                {
                    return hi;
                }
                else if (lang.Equals("hr"))
                {
                    return hr;
                }
                else if (lang.Equals("hu"))
                {
                    return hu;
                }
                else if (lang.Equals("hy"))
                {
                    return hy;
                }
                else if (lang.Equals("id"))
                {
                    return id;
                }
                else if (lang.Equals("is"))
                {
                    return is_;
                }
                else if (lang.Equals("it"))
                {
                    return it;
                }
                else if (lang.Equals("ja"))
                {
                    return ja;
                }
                else if (lang.Equals("ka"))
                {
                    return ka;
                }
                else if (lang.Equals("kk"))
                {
                    return kk;
                }
                else if (lang.Equals("kn"))
                {
                    return kn;
                }
                else if (lang.Equals("ko"))
                {
                    return ko;
                }
                else if (lang.Equals("kok"))
                {
                    return kok;
                }
                else if (lang.Equals("ky"))
                {
                    return ky;
                }
                else if (lang.Equals("lv"))
                {
                    return lv;
                }
                else if (lang.Equals("lt"))
                {
                    return lt;
                }
                else if (lang.Equals("mk"))
                {
                    return mk;
                }
                else if (lang.Equals("ms"))
                {
                    return ms;
                }
                else if (lang.Equals("mr"))
                {
                    return mr;
                }
                else if (lang.Equals("mn"))
                {
                    return mn;
                }
                else if (lang.Equals("no"))
                {
                    return no;
                }
                else if (lang.Equals("nb"))
                {
                    // nb and nn have no language-only fields, so they return their Norwegian
                    // regional codes directly. GetCultureName names those codes "nb-NO" and
                    // "nn-NO", not the bare language.
                    return nb_NO;
                }
                else if (lang.Equals("nl"))
                {
                    return nl;
                }
                else if (lang.Equals("nn"))
                {
                    return nn_NO;
                }
                else if (lang.Equals("pa"))
                {
                    return pa;
                }
                else if (lang.Equals("pl"))
                {
                    return pl;
                }
                else if (lang.Equals("pt"))
                {
                    return pt;
                }
                else if (lang.Equals("ro"))
                {
                    return ro;
                }
                else if (lang.Equals("ru"))
                {
                    return ru;
                }
                else if (lang.Equals("sa"))
                {
                    return sa;
                }
                else if (lang.Equals("sk"))
                {
                    return sk;
                }
                else if (lang.Equals("sl"))
                {
                    return sl;
                }
                else if (lang.Equals("sq"))
                {
                    return sq;
                }
                else if (lang.Equals("sr"))
                {
                    // A bare "sr" picks the Cyrillic Serbian code. It is the only lang entry that
                    // returns a script-specific code.
                    return sr_SP_Cyrl;
                }
                else if (lang.Equals("sv"))
                {
                    return sv;
                }
                else if (lang.Equals("sw"))
                {
                    return sw;
                }
                else if (lang.Equals("syr"))
                {
                    return syr;
                }
                else if (lang.Equals("ta"))
                {
                    return ta;
                }
                else if (lang.Equals("te"))
                {
                    return te;
                }
                else if (lang.Equals("th"))
                {
                    return th;
                }
                else if (lang.Equals("tr"))
                {
                    return tr;
                }
                else if (lang.Equals("tt"))
                {
                    return tt;
                }
                else if (lang.Equals("uk"))
                {
                    return uk;
                }
                else if (lang.Equals("ur"))
                {
                    return ur;
                }
                else if (lang.Equals("uz"))
                {
                    return uz;
                }
                else if (lang.Equals("vi"))
                {
                    return vi;
                }
                else if (lang.Equals("zh"))
                {
                    // A bare "zh" returns zh_CN rather than zh_CHS, so GetLangCode("zh") gives
                    // 2052 while GetCultureName(4) is "zh-CHS".
                    return zh_CN;
                }
                else if (lang.Equals("zu"))
                {
                    return zu;
                }
            }

            // Zero is the shared not-found value. GetCultureName(0) is null and
            // GetProximateValidCode(0) is 0, so an unrecognised name stays unrecognised further
            // on.
            return 0;
        }
    }
}
