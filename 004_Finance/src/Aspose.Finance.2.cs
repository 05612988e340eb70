/*
 * Several small internal helpers sit side by side without calling one another. ValueTable fixes a
 * large set of read-only value/code pairs at construction and keeps one mutable flag.
 * ResourceHeader reads and writes a fixed 128-byte directory record through BinaryReader and
 * BinaryWriter, with Write emitting the same field order the reading constructor consumes.
 * XbrlInstanceLoader runs an XPath query over a parsed XML document, registers a fresh
 * XbrlInstance per match and hands the node to InstanceLoader. HsvColor2 keeps clamped hue,
 * saturation and brightness values and converts through ColorMath, and DeflateConstants holds the
 * alphabet sizes and repeat codes of Deflate Huffman coding.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using Aspose.Finance.Xbrl;

/// <summary>
/// Holds 215 public read-only ValueCodePair fields plus one private mutable flag. Because the pairs
/// are readonly, the constructor is the only place they can be set, so their contents are fixed for
/// the life of each instance. The flag is the only state that changes afterwards.
/// </summary>
internal sealed class ValueTable
{
    /// <summary>
    /// The fields are numbered sequentially here, but the constructor assigns them in a scattered
    /// order. Look a field up by name, not by its position in either list.
    /// </summary>
    public readonly ValueCodePair Constant001;
    public readonly ValueCodePair Constant002;
    public readonly ValueCodePair Constant003;
    public readonly ValueCodePair Constant004;
    public readonly ValueCodePair Constant005;
    public readonly ValueCodePair Constant006;
    public readonly ValueCodePair Constant007;
    public readonly ValueCodePair Constant008;
    public readonly ValueCodePair Constant009;
    public readonly ValueCodePair Constant010;
    public readonly ValueCodePair Constant011;
    public readonly ValueCodePair Constant012;
    public readonly ValueCodePair Constant013;
    public readonly ValueCodePair Constant014;
    public readonly ValueCodePair Constant015;
    public readonly ValueCodePair Constant016;
    public readonly ValueCodePair Constant017;
    public readonly ValueCodePair Constant018;
    public readonly ValueCodePair Constant019;
    public readonly ValueCodePair Constant020;
    public readonly ValueCodePair Constant021;
    public readonly ValueCodePair Constant022;
    public readonly ValueCodePair Constant023;
    public readonly ValueCodePair Constant024;
    public readonly ValueCodePair Constant025;
    public readonly ValueCodePair Constant026;
    public readonly ValueCodePair Constant027;
    public readonly ValueCodePair Constant028;
    public readonly ValueCodePair Constant029;
    public readonly ValueCodePair Constant030;
    public readonly ValueCodePair Constant031;
    public readonly ValueCodePair Constant032;
    public readonly ValueCodePair Constant033;
    public readonly ValueCodePair Constant034;
    public readonly ValueCodePair Constant035;
    public readonly ValueCodePair Constant036;
    public readonly ValueCodePair Constant037;
    public readonly ValueCodePair Constant038;
    public readonly ValueCodePair Constant039;
    public readonly ValueCodePair Constant040;
    public readonly ValueCodePair Constant041;
    public readonly ValueCodePair Constant042;
    public readonly ValueCodePair Constant043;
    public readonly ValueCodePair Constant044;
    public readonly ValueCodePair Constant045;
    public readonly ValueCodePair Constant046;
    public readonly ValueCodePair Constant047;
    public readonly ValueCodePair Constant048;
    public readonly ValueCodePair Constant049;
    public readonly ValueCodePair Constant050;
    public readonly ValueCodePair Constant051;
    public readonly ValueCodePair Constant052;
    public readonly ValueCodePair Constant053;
    public readonly ValueCodePair Constant054;
    public readonly ValueCodePair Constant055;
    public readonly ValueCodePair Constant056;
    public readonly ValueCodePair Constant057;
    public readonly ValueCodePair Constant058;
    public readonly ValueCodePair Constant059;
    public readonly ValueCodePair Constant060;
    public readonly ValueCodePair Constant061;
    public readonly ValueCodePair Constant062;
    public readonly ValueCodePair Constant063;
    public readonly ValueCodePair Constant064;
    public readonly ValueCodePair Constant065;
    public readonly ValueCodePair Constant066;
    public readonly ValueCodePair Constant067;
    public readonly ValueCodePair Constant068;
    public readonly ValueCodePair Constant069;
    public readonly ValueCodePair Constant070;
    public readonly ValueCodePair Constant071;
    public readonly ValueCodePair Constant072;
    public readonly ValueCodePair Constant073;
    public readonly ValueCodePair Constant074;
    public readonly ValueCodePair Constant075;
    public readonly ValueCodePair Constant076;
    public readonly ValueCodePair Constant077;
    public readonly ValueCodePair Constant078;
    public readonly ValueCodePair Constant079;
    public readonly ValueCodePair Constant080;
    public readonly ValueCodePair Constant081;
    public readonly ValueCodePair Constant082;
    public readonly ValueCodePair Constant083;
    public readonly ValueCodePair Constant084;
    public readonly ValueCodePair Constant085;
    public readonly ValueCodePair Constant086;
    public readonly ValueCodePair Constant087;
    public readonly ValueCodePair Constant088;
    public readonly ValueCodePair Constant089;
    public readonly ValueCodePair Constant090;
    public readonly ValueCodePair Constant091;
    public readonly ValueCodePair Constant092;
    public readonly ValueCodePair Constant093;
    public readonly ValueCodePair Constant094;
    public readonly ValueCodePair Constant095;
    public readonly ValueCodePair Constant096;
    public readonly ValueCodePair Constant097;
    public readonly ValueCodePair Constant098;
    public readonly ValueCodePair Constant099;
    public readonly ValueCodePair Constant100;
    public readonly ValueCodePair Constant101;
    public readonly ValueCodePair Constant102;
    public readonly ValueCodePair Constant103;
    public readonly ValueCodePair Constant104;
    public readonly ValueCodePair Constant105;
    public readonly ValueCodePair Constant106;
    public readonly ValueCodePair Constant107;
    public readonly ValueCodePair Constant108;
    public readonly ValueCodePair Constant109;
    public readonly ValueCodePair Constant110;
    public readonly ValueCodePair Constant111;
    public readonly ValueCodePair Constant112;
    public readonly ValueCodePair Constant113;
    public readonly ValueCodePair Constant114;
    public readonly ValueCodePair Constant115;
    public readonly ValueCodePair Constant116;
    public readonly ValueCodePair Constant117;
    public readonly ValueCodePair Constant118;
    public readonly ValueCodePair Constant119;
    public readonly ValueCodePair Constant120;
    public readonly ValueCodePair Constant121;
    public readonly ValueCodePair Constant122;
    public readonly ValueCodePair Constant123;
    /// <summary>
    /// This is the one mutable member, and it is independent of every pair. It starts as false and
    /// changes only through SetFlag. It sits between Constant123 and Constant124, but field order
    /// has no effect on the values.
    /// </summary>
    private bool flag;
    public readonly ValueCodePair Constant124;
    public readonly ValueCodePair Constant125;
    public readonly ValueCodePair Constant126;
    public readonly ValueCodePair Constant127;
    public readonly ValueCodePair Constant128;
    public readonly ValueCodePair Constant129;
    public readonly ValueCodePair Constant130;
    public readonly ValueCodePair Constant131;
    public readonly ValueCodePair Constant132;
    public readonly ValueCodePair Constant133;
    public readonly ValueCodePair Constant134;
    public readonly ValueCodePair Constant135;
    public readonly ValueCodePair Constant136;
    public readonly ValueCodePair Constant137;
    public readonly ValueCodePair Constant138;
    public readonly ValueCodePair Constant139;
    public readonly ValueCodePair Constant140;
    public readonly ValueCodePair Constant141;
    public readonly ValueCodePair Constant142;
    public readonly ValueCodePair Constant143;
    public readonly ValueCodePair Constant144;
    public readonly ValueCodePair Constant145;
    public readonly ValueCodePair Constant146;
    public readonly ValueCodePair Constant147;
    public readonly ValueCodePair Constant148;
    public readonly ValueCodePair Constant149;
    public readonly ValueCodePair Constant150;
    public readonly ValueCodePair Constant151;
    public readonly ValueCodePair Constant152;
    public readonly ValueCodePair Constant153;
    public readonly ValueCodePair Constant154;
    public readonly ValueCodePair Constant155;
    public readonly ValueCodePair Constant156;
    public readonly ValueCodePair Constant157;
    public readonly ValueCodePair Constant158;
    public readonly ValueCodePair Constant159;
    public readonly ValueCodePair Constant160;
    public readonly ValueCodePair Constant161;
    public readonly ValueCodePair Constant162;
    public readonly ValueCodePair Constant163;
    public readonly ValueCodePair Constant164;
    public readonly ValueCodePair Constant165;
    public readonly ValueCodePair Constant166;
    public readonly ValueCodePair Constant167;
    public readonly ValueCodePair Constant168;
    public readonly ValueCodePair Constant169;
    public readonly ValueCodePair Constant170;
    public readonly ValueCodePair Constant171;
    public readonly ValueCodePair Constant172;
    public readonly ValueCodePair Constant173;
    public readonly ValueCodePair Constant174;
    public readonly ValueCodePair Constant175;
    public readonly ValueCodePair Constant176;
    public readonly ValueCodePair Constant177;
    public readonly ValueCodePair Constant178;
    public readonly ValueCodePair Constant179;
    public readonly ValueCodePair Constant180;
    public readonly ValueCodePair Constant181;
    public readonly ValueCodePair Constant182;
    public readonly ValueCodePair Constant183;
    public readonly ValueCodePair Constant184;
    public readonly ValueCodePair Constant185;
    public readonly ValueCodePair Constant186;
    public readonly ValueCodePair Constant187;
    public readonly ValueCodePair Constant188;
    public readonly ValueCodePair Constant189;
    public readonly ValueCodePair Constant190;
    public readonly ValueCodePair Constant191;
    public readonly ValueCodePair Constant192;
    public readonly ValueCodePair Constant193;
    public readonly ValueCodePair Constant194;
    public readonly ValueCodePair Constant195;
    public readonly ValueCodePair Constant196;
    public readonly ValueCodePair Constant197;
    public readonly ValueCodePair Constant198;
    public readonly ValueCodePair Constant199;
    public readonly ValueCodePair Constant200;
    public readonly ValueCodePair Constant201;
    public readonly ValueCodePair Constant202;
    public readonly ValueCodePair Constant203;
    public readonly ValueCodePair Constant204;
    public readonly ValueCodePair Constant205;
    public readonly ValueCodePair Constant206;
    public readonly ValueCodePair Constant207;
    public readonly ValueCodePair Constant208;
    public readonly ValueCodePair Constant209;
    public readonly ValueCodePair Constant210;
    public readonly ValueCodePair Constant211;
    public readonly ValueCodePair Constant212;
    public readonly ValueCodePair Constant213;
    public readonly ValueCodePair Constant214;
    public readonly ValueCodePair Constant215;

    /// <summary>
    /// Each statement builds one pair from an int and a small code and stores it in a named field.
    /// No statement reads another field, so reordering the lines does not change the result. The
    /// second arguments seen here are 0, 1, 2, 3, 4, 6, 8, 9, 10, 11 and 12, with 11 by far the
    /// most common.
    /// </summary>
    public ValueTable()
    {
        // The first pair set is Constant023 rather than Constant001, which shows that assignment
        // order does not follow field numbering.
        this.Constant023 = new ValueCodePair(610073859, 11);
        this.Constant055 = new ValueCodePair(782447263, 3);
        this.Constant182 = new ValueCodePair(-1126256401, 2);
        this.Constant195 = new ValueCodePair(-2101379519, 11);
        this.Constant074 = new ValueCodePair(1817556705, 11);
        this.Constant005 = new ValueCodePair(-508802129, 11);
        this.Constant046 = new ValueCodePair(899097211, 1);
        this.Constant075 = new ValueCodePair(266927032, 11);
        this.Constant087 = new ValueCodePair(-677532850, 11);
        this.Constant104 = new ValueCodePair(1308909923, 11);
        this.Constant003 = new ValueCodePair(1445000526, 11);
        this.Constant139 = new ValueCodePair(1608817235, 2);
        this.Constant084 = new ValueCodePair(-1370060453, 11);
        this.Constant108 = new ValueCodePair(1262467086, 11);
        this.Constant067 = new ValueCodePair(-932917479, 1);
        this.Constant111 = new ValueCodePair(-1956525032, 2);
        this.Constant126 = new ValueCodePair(-1764563538, 11);
        this.Constant177 = new ValueCodePair(-2086050577, 11);
        this.Constant027 = new ValueCodePair(1535909517, 2);
        this.Constant205 = new ValueCodePair(1720257231, 11);
        this.Constant210 = new ValueCodePair(1084645980, 3);
        this.Constant194 = new ValueCodePair(-282396619, 11);
        this.Constant147 = new ValueCodePair(969892790, 11);
        this.Constant212 = new ValueCodePair(229320631, 12);
        this.Constant209 = new ValueCodePair(979495640, 2);
        this.Constant090 = new ValueCodePair(751803040, 11);
        this.Constant110 = new ValueCodePair(2061264671, 11);
        this.Constant196 = new ValueCodePair(-1380664862, 11);
        this.Constant076 = new ValueCodePair(-1418146137, 1);
        this.Constant083 = new ValueCodePair(1252837261, 11);
        this.Constant068 = new ValueCodePair(1412611025, 11);
        this.Constant143 = new ValueCodePair(1906572402, 1);
        this.Constant136 = new ValueCodePair(-1524419104, 11);
        this.Constant133 = new ValueCodePair(1434370394, 11);
        this.Constant017 = new ValueCodePair(-113142887, 12);
        this.Constant132 = new ValueCodePair(289074962, 12);
        this.Constant200 = new ValueCodePair(1161676859, 11);
        this.Constant041 = new ValueCodePair(-1072305903, 1);
        this.Constant187 = new ValueCodePair(-2141857518, 11);
        this.Constant097 = new ValueCodePair(-3808065, 11);
        this.Constant153 = new ValueCodePair(-388433213, 11);
        this.Constant154 = new ValueCodePair(-654524565, 11);
        this.Constant180 = new ValueCodePair(1442083489, 11);
        this.Constant189 = new ValueCodePair(-1900691236, 11);
        this.Constant028 = new ValueCodePair(-1232205254, 2);
        this.Constant144 = new ValueCodePair(-425477934, 11);
        this.Constant021 = new ValueCodePair(-846511788, 11);
        this.Constant093 = new ValueCodePair(-1389750218, 11);
        this.Constant204 = new ValueCodePair(1344267452, 9);
        this.Constant179 = new ValueCodePair(-448681807, 11);
        this.Constant002 = new ValueCodePair(447513634, 11);
        this.Constant168 = new ValueCodePair(-277502917, 0);
        this.Constant201 = new ValueCodePair(719957983, 11);
        this.Constant112 = new ValueCodePair(858391539, 11);
        this.Constant206 = new ValueCodePair(1424654193, 2);
        this.Constant001 = new ValueCodePair(821635197, 11);
        this.Constant167 = new ValueCodePair(-2120610317, 11);
        this.Constant050 = new ValueCodePair(1431887259, 11);
        this.Constant150 = new ValueCodePair(-646097225, 1);
        this.Constant155 = new ValueCodePair(-545400456, 11);
        this.Constant007 = new ValueCodePair(-1000580140, 2);
        this.Constant141 = new ValueCodePair(-1826170971, 11);
        this.Constant178 = new ValueCodePair(-364622180, 11);
        this.Constant192 = new ValueCodePair(-1934620530, 11);
        this.Constant176 = new ValueCodePair(-2060026735, 8);
        this.Constant174 = new ValueCodePair(-571558494, 11);
        this.Constant066 = new ValueCodePair(2002080057, 11);
        this.Constant004 = new ValueCodePair(-1491441775, 11);
        this.Constant131 = new ValueCodePair(2002171268, 11);
        this.Constant120 = new ValueCodePair(1737496798, 11);
        this.Constant094 = new ValueCodePair(1780272356, 11);
        this.Constant015 = new ValueCodePair(478459210, 11);
        this.Constant069 = new ValueCodePair(444421161, 11);
        this.Constant101 = new ValueCodePair(726340888, 1);
        this.Constant165 = new ValueCodePair(-997120179, 11);
        this.Constant053 = new ValueCodePair(-1040262294, 11);
        this.Constant014 = new ValueCodePair(-817055448, 11);
        this.Constant186 = new ValueCodePair(852529094, 0);
        this.Constant159 = new ValueCodePair(367126599, 11);
        this.Constant080 = new ValueCodePair(1531789190, 11);
        this.Constant019 = new ValueCodePair(601815103, 11);
        this.Constant118 = new ValueCodePair(436172675, 11);
        this.Constant035 = new ValueCodePair(-942932693, 11);
        this.Constant129 = new ValueCodePair(462555190, 11);
        this.Constant106 = new ValueCodePair(481228747, 2);
        this.Constant100 = new ValueCodePair(-407916208, 11);
        this.Constant172 = new ValueCodePair(-1634263459, 11);
        this.Constant125 = new ValueCodePair(-2005484076, 11);
        this.Constant009 = new ValueCodePair(1895802587, 2);
        this.Constant034 = new ValueCodePair(-1317167578, 11);
        this.Constant056 = new ValueCodePair(-1620999705, 11);
        this.Constant128 = new ValueCodePair(-2106648781, 11);
        this.Constant163 = new ValueCodePair(-2079154851, 11);
        this.Constant057 = new ValueCodePair(525309932, 11);
        this.Constant091 = new ValueCodePair(933014609, 11);
        this.Constant197 = new ValueCodePair(2078822218, 2);
        this.Constant160 = new ValueCodePair(-841427554, 11);
        this.Constant215 = new ValueCodePair(-2012668201, 11);
        this.Constant102 = new ValueCodePair(-475863589, 2);
        this.Constant006 = new ValueCodePair(163639670, 1);
        this.Constant203 = new ValueCodePair(1192203210, 11);
        this.Constant109 = new ValueCodePair(1951598897, 11);
        this.Constant124 = new ValueCodePair(-1612561895, 11);
        this.Constant188 = new ValueCodePair(-188001524, 11);
        this.Constant175 = new ValueCodePair(965984992, 2);
        this.Constant199 = new ValueCodePair(204165279, 11);
        this.Constant086 = new ValueCodePair(-951304752, 11);
        this.Constant048 = new ValueCodePair(-1974177880, 2);
        this.Constant030 = new ValueCodePair(2129419961, 2);
        this.Constant134 = new ValueCodePair(-1159880516, 11);
        this.Constant121 = new ValueCodePair(-1920207722, 11);
        this.Constant040 = new ValueCodePair(1069664975, 3);
        this.Constant071 = new ValueCodePair(837785525, 11);
        this.Constant059 = new ValueCodePair(2088770871, 1);
        this.Constant149 = new ValueCodePair(-641971609, 11);
        this.Constant051 = new ValueCodePair(2014013768, 11);
        this.Constant045 = new ValueCodePair(1334428423, 11);
        this.Constant119 = new ValueCodePair(-1301451332, 11);
        this.Constant049 = new ValueCodePair(135022895, 2);
        this.Constant183 = new ValueCodePair(-1239967673, 11);
        this.Constant064 = new ValueCodePair(309718602, 11);
        this.Constant107 = new ValueCodePair(-535894645, 11);
        this.Constant043 = new ValueCodePair(1486213383, 2);
        this.Constant191 = new ValueCodePair(89114416, 12);
        this.Constant088 = new ValueCodePair(-815003622, 11);
        this.Constant105 = new ValueCodePair(-1476946606, 2);
        this.Constant042 = new ValueCodePair(133623726, 11);
        this.Constant161 = new ValueCodePair(-2100338492, 1);
        this.Constant033 = new ValueCodePair(1759893677, 11);
        this.Constant025 = new ValueCodePair(-484678928, 11);
        this.Constant089 = new ValueCodePair(789955523, 12);
        this.Constant020 = new ValueCodePair(1853991080, 11);
        this.Constant135 = new ValueCodePair(-2055044870, 11);
        this.Constant137 = new ValueCodePair(-1625346841, 11);
        this.Constant016 = new ValueCodePair(966615864, 11);
        this.Constant011 = new ValueCodePair(-1762880598, 2);
        this.Constant078 = new ValueCodePair(-1170725798, 11);
        this.Constant012 = new ValueCodePair(2028947799, 11);
        this.Constant038 = new ValueCodePair(-1016159362, 11);
        this.Constant207 = new ValueCodePair(-924808414, 11);
        this.Constant181 = new ValueCodePair(1188477190, 11);
        this.Constant029 = new ValueCodePair(309540742, 10);
        this.Constant185 = new ValueCodePair(1338806584, 11);
        this.Constant032 = new ValueCodePair(-886982397, 2);
        this.Constant166 = new ValueCodePair(-1639673787, 6);
        this.Constant146 = new ValueCodePair(1583698321, 11);
        this.Constant047 = new ValueCodePair(-1320037705, 11);
        this.Constant127 = new ValueCodePair(-2041785845, 3);
        this.Constant072 = new ValueCodePair(1694474393, 11);
        this.Constant158 = new ValueCodePair(-488951630, 2);
        this.Constant122 = new ValueCodePair(-1669058, 11);
        this.Constant151 = new ValueCodePair(-1378219772, 2);
        this.Constant138 = new ValueCodePair(-628812228, 11);
        this.Constant036 = new ValueCodePair(1973457647, 11);
        this.Constant140 = new ValueCodePair(-956711297, 1);
        this.Constant018 = new ValueCodePair(-1976854849, 11);
        this.Constant062 = new ValueCodePair(843088818, 11);
        this.Constant013 = new ValueCodePair(1721239469, 2);
        this.Constant058 = new ValueCodePair(964911793, 11);
        this.Constant114 = new ValueCodePair(559045515, 11);
        this.Constant082 = new ValueCodePair(893256125, 2);
        this.Constant092 = new ValueCodePair(-1368277540, 1);
        this.Constant156 = new ValueCodePair(1260472166, 11);
        this.Constant095 = new ValueCodePair(-1874989304, 11);
        this.Constant044 = new ValueCodePair(290993051, 2);
        this.Constant079 = new ValueCodePair(83073850, 11);
        this.Constant190 = new ValueCodePair(-920633323, 2);
        this.Constant031 = new ValueCodePair(-1034418011, 2);
        this.Constant052 = new ValueCodePair(1625488967, 11);
        this.Constant184 = new ValueCodePair(-1797397152, 11);
        this.Constant103 = new ValueCodePair(-1350837300, 11);
        this.Constant098 = new ValueCodePair(-1289787509, 11);
        this.Constant099 = new ValueCodePair(989097408, 11);
        this.Constant117 = new ValueCodePair(-2063029359, 11);
        this.Constant096 = new ValueCodePair(-1805802953, 2);
        this.Constant063 = new ValueCodePair(-1582099848, 11);
        this.Constant208 = new ValueCodePair(120068079, 11);
        this.Constant037 = new ValueCodePair(-507760608, 3);
        this.Constant024 = new ValueCodePair(-1905526857, 11);
        this.Constant152 = new ValueCodePair(904078531, 11);
        this.Constant026 = new ValueCodePair(-7341771, 11);
        this.Constant010 = new ValueCodePair(258067517, 2);
        this.Constant148 = new ValueCodePair(388503919, 11);
        this.Constant073 = new ValueCodePair(782771793, 11);
        this.Constant173 = new ValueCodePair(1591889039, 11);
        this.Constant130 = new ValueCodePair(746237115, 11);
        this.Constant065 = new ValueCodePair(1265415586, 2);
        this.Constant061 = new ValueCodePair(605422388, 11);
        this.Constant162 = new ValueCodePair(-1069053043, 11);
        this.Constant085 = new ValueCodePair(1626062232, 4);
        this.Constant171 = new ValueCodePair(-1839634868, 1);
        this.Constant039 = new ValueCodePair(-138646098, 11);
        this.Constant123 = new ValueCodePair(781341325, 11);
        this.Constant145 = new ValueCodePair(-575158317, 11);
        this.Constant211 = new ValueCodePair(-884381766, 11);
        this.Constant060 = new ValueCodePair(1098186748, 11);
        this.Constant198 = new ValueCodePair(1022060099, 11);
        this.Constant213 = new ValueCodePair(-1576536646, 2);
        this.Constant070 = new ValueCodePair(1317081448, 11);
        this.Constant008 = new ValueCodePair(-1048342131, 11);
        this.Constant077 = new ValueCodePair(472158766, 1);
        this.Constant169 = new ValueCodePair(-2096631733, 11);
        this.Constant214 = new ValueCodePair(4599267, 11);
        this.Constant193 = new ValueCodePair(-608985351, 11);
        this.Constant115 = new ValueCodePair(-2011461516, 2);
        this.Constant116 = new ValueCodePair(1882005538, 11);
        this.Constant113 = new ValueCodePair(-1398411071, 12);
        this.Constant054 = new ValueCodePair(-631484990, 11);
        this.Constant157 = new ValueCodePair(-158133862, 3);
        this.Constant202 = new ValueCodePair(1695211469, 11);
        this.Constant164 = new ValueCodePair(-1161257521, 11);
        this.Constant170 = new ValueCodePair(1819375092, 6);
        this.Constant081 = new ValueCodePair(-271508967, 11);
        this.Constant022 = new ValueCodePair(-459503653, 11);
        this.Constant142 = new ValueCodePair(1322656419, 11);
    }

    /// <summary>
    /// Returns the flag as last stored by SetFlag, or false if it was never set.
    /// </summary>
    public bool GetFlag()
    {
        return this.flag;
    }

    /// <summary>
    /// Overwrites the flag with no validation. Repeated calls simply keep the latest value.
    /// </summary>
    public void SetFlag(bool value)
    {
        this.flag = value;
    }
}

/// <summary>
/// Models one fixed-size 128-byte directory record. The BinaryReader constructor and Write use the
/// same byte layout: a 64-byte UTF-16 name, a 2-byte name length, a 1-byte Kind, a 1-byte Flags,
/// three 4-byte indices, a 16-byte Guid, a 4-byte Revision, an 8-byte Size, an 8-byte Timestamp, a
/// 4-byte Mode, a 4-byte Extra and 4 trailing zero bytes. Any change to one side must be mirrored
/// on the other.
/// </summary>
internal sealed class ResourceHeader
{
    /// <summary>
    /// Can be null. The reading constructor sets it to null when the stored length is zero, and
    /// Write then emits a zero length and an all-zero name area.
    /// </summary>
    internal string Name;

    /// <summary>
    /// Stored as one byte. EntryType.Empty tells the reader to skip the remaining fields of the
    /// record.
    /// </summary>
    internal EntryType Kind;

    internal EntryColor Flags;

    /// <summary>
    /// Together with ParentIndex and RootIndex, this defaults to the sentinel uint.MaxValue until a
    /// record is read or the field is assigned.
    /// </summary>
    internal uint Index;

    internal uint ParentIndex;

    internal uint RootIndex;

    internal Guid Identifier;

    internal uint Revision;

    /// <summary>
    /// Size and Timestamp are the only 8-byte numeric fields in the record. Both are written as
    /// signed 64-bit values.
    /// </summary>
    internal long Size;

    internal long Timestamp;

    internal uint Mode;

    /// <summary>
    /// Only the low 32 bits reach the record. Write truncates to uint, and reading zero-extends, so
    /// a value such as 0x1_0000_0005 comes back as 5 and a negative value comes back as a large
    /// positive one.
    /// </summary>
    internal long Extra;

    internal bool IsResolved;

    /// <summary>
    /// Sets the defaults that a record keeps when it is never filled in: Empty kind, Black flags,
    /// the three indices at uint.MaxValue and an empty Guid. The other constructors chain here
    /// first, so these defaults apply wherever they do not overwrite a field.
    /// </summary>
    internal ResourceHeader()
    {
        this.Kind = EntryType.Empty;
        this.Flags = EntryColor.Black;
        this.Index = uint.MaxValue;
        this.ParentIndex = uint.MaxValue;
        this.RootIndex = uint.MaxValue;
        this.Identifier = Guid.Empty;
    }

    /// <summary>
    /// Builds either a root or a storage record. The Mode cast turns -1 into uint.MaxValue for a
    /// root record and leaves 0 for a storage record. Revision, Size, Timestamp and Extra stay at
    /// zero.
    /// </summary>
    internal ResourceHeader(string name, bool isRoot, Guid identifier) : this()
    {
        this.Name = name;
        this.Kind = (isRoot ? EntryType.Root : EntryType.Storage);
        this.Identifier = identifier;
        this.Mode = (uint)(isRoot ? -1 : 0);
    }

    /// <summary>
    /// Builds a record of any kind with a caller-chosen Extra value. Mode is always uint.MaxValue
    /// here, whatever the kind.
    /// </summary>
    internal ResourceHeader(string name, EntryType kind, long extra) : this()
    {
        this.Name = name;
        this.Kind = kind;
        this.Extra = extra;
        this.Mode = uint.MaxValue;
    }

    /// <summary>
    /// Reads one record starting at the stream's current position. On a full record, the reader
    /// ends exactly 128 bytes further on, ready for the next one. Fields that are never reached
    /// keep the defaults from the parameterless constructor.
    /// </summary>
    internal ResourceHeader(BinaryReader reader) : this()
    {
        // The start position is remembered so that the Empty-kind branch can jump straight to the
        // end of the record.
        int start = (int)reader.BaseStream.Position;
        byte[] nameBytes = reader.ReadBytes(64);
        // If fewer than 64 bytes remain, the record is left entirely at its defaults and the
        // stream stays wherever the short read left it, not at a 128-byte boundary.
        if (nameBytes.Length < 64)
        {
            return;
        }
        // The stored length counts the UTF-16 terminator. A name "Root" is 8 bytes, so 10 is
        // stored.
        int nameLength = (int)reader.ReadUInt16();
        if (nameLength > 0)
        {
            // A length larger than the 64-byte name area cannot describe bytes inside the buffer,
            // so reading stops with an exception.
            if (nameLength > nameBytes.Length)
            {
                throw new InvalidOperationException(StringTable2.GetString(1901456736));
            }
            // The 2 terminator bytes are dropped from the decode. A stored length of 10 decodes 8
            // bytes, which gives the 4-character name.
            this.Name = Encoding.Unicode.GetString(nameBytes, 0, nameLength - 2);
        }
        else
        {
            this.Name = null;
        }
        this.Kind = (EntryType)reader.ReadByte();
        // An empty record carries nothing useful after the kind byte. Seeking to start + 128 skips
        // the unread 61 bytes (128 minus 64, 2 and 1), so the next record is aligned. Name may
        // already have been set by this point.
        if (this.Kind == EntryType.Empty)
        {
            reader.BaseStream.Position = (long)(start + 128);
            return;
        }
        this.Flags = (EntryColor)reader.ReadByte();
        this.Index = reader.ReadUInt32();
        this.ParentIndex = reader.ReadUInt32();
        this.RootIndex = reader.ReadUInt32();
        // The Guid is rebuilt from its 16-byte array form, which matches Identifier.ToByteArray in
        // Write.
        this.Identifier = new Guid(reader.ReadBytes(16));
        this.Revision = reader.ReadUInt32();
        this.Size = reader.ReadInt64();
        this.Timestamp = reader.ReadInt64();
        this.Mode = reader.ReadUInt32();
        // The 4 bytes are read unsigned and widened, so the stored value is always in the range 0
        // to uint.MaxValue.
        this.Extra = (long)((ulong)reader.ReadUInt32());
        // The last 4 bytes are consumed and discarded, which completes the 128-byte record.
        reader.ReadInt32();
    }

    /// <summary>
    /// Emits exactly 128 bytes in the order the reading constructor consumes them. It throws before
    /// writing anything if the name does not fit, so a failed call leaves the stream untouched.
    /// </summary>
    internal void Write(BinaryWriter writer)
    {
        // The buffer starts zero-filled. The bytes after a shorter name, including its 2-byte
        // terminator, are therefore zeros.
        byte[] nameBytes = new byte[64];
        int nameLength;
        if (Checks.HasValue(this.Name))
        {
            byte[] bytes = Encoding.Unicode.GetBytes(this.Name);
            // The limit is 62 bytes (31 UTF-16 code units), which keeps room for the 2-byte
            // terminator inside the 64-byte area. A 32-character name, at 64 bytes, is rejected.
            if (bytes.Length > 62)
            {
                throw new InvalidOperationException(string.Format(StringTable2.GetString(1901456690), this.Name));
            }
            Array.Copy(bytes, 0, nameBytes, 0, bytes.Length);
            // The stored length includes the terminator, mirroring the reader's nameLength - 2.
            // For example, 8 name bytes store 10.
            nameLength = bytes.Length + 2;
        }
        else
        {
            nameLength = 0;
        }
        // The full 64-byte area is always written whatever the name's length, so the following
        // fields stay at fixed offsets.
        writer.Write(nameBytes);
        writer.Write((ushort)nameLength);
        writer.Write((byte)this.Kind);
        writer.Write((byte)this.Flags);
        writer.Write(this.Index);
        writer.Write(this.ParentIndex);
        writer.Write(this.RootIndex);
        writer.Write(this.Identifier.ToByteArray());
        writer.Write(this.Revision);
        writer.Write(this.Size);
        writer.Write(this.Timestamp);
        writer.Write(this.Mode);
        // Only the low 32 bits of Extra are written. See the Extra field for the round-trip
        // effect.
        writer.Write((uint)this.Extra);
        // The literal 0 is an int, so this writes the 4 trailing zero bytes that bring the record
        // to 128 bytes.
        writer.Write(0);
    }
}

/// <summary>
/// Creates XbrlInstance objects for the matching nodes of an already parsed XML document and
/// attaches them to the given XbrlDocument. The namespace manager is built on the XML document's
/// name table, and the prefix it registers is needed before the XPath query can resolve prefixed
/// names.
/// </summary>
internal sealed class XbrlInstanceLoader
{
    private XbrlDocument document;

    private XmlDocument xmlDocument;

    private XmlNamespaceManager namespaceManager;

    internal XbrlInstanceLoader(XbrlDocument document, XmlDocument xmlDocument)
    {
        this.document = document;
        this.xmlDocument = xmlDocument;
        // The manager shares the document's NameTable so that the names in the XPath query compare
        // against the same atomized strings the parser produced.
        this.namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
        this.namespaceManager.AddNamespace(StringTable2.GetString(1901462644), XbrlNames2.XbrlToken01);
    }

    internal void ProcessInstances()
    {
        // The same prefix and URI are registered again before querying, so the mapping is in place
        // for SelectNodes even though the constructor also adds it.
        this.namespaceManager.AddNamespace(StringTable2.GetString(1901462644), XbrlNames2.XbrlToken01);
        // Each node this query returns produces exactly one new XbrlInstance. When nothing
        // matches, the document's instance list is left unchanged.
        XmlNodeList xmlNodeList = this.xmlDocument.SelectNodes(StringTable2.GetString(1901462629), this.namespaceManager);
        foreach (XmlNode node in xmlNodeList)
        {
            this.ProcessInstance(node);
        }
    }

    /// <summary>
    /// Can be called directly for a single node without running the query. It always appends a new
    /// instance, so calling it twice for one node yields two instances.
    /// </summary>
    internal void ProcessInstance(XmlNode node)
    {
        XbrlInstance item = new XbrlInstance(this.document, true);
        // The instance is added to the document before loading. If LoadAll throws, the instance
        // remains in XbrlInstances, possibly only partly filled.
        this.document.XbrlInstances.Add(item);
        InstanceLoader loader = new InstanceLoader(this.document, node, item);
        // InstanceLoader receives the document, the source node and the target instance, and
        // LoadAll fills the instance from that node.
        loader.LoadAll();
    }
}

/// <summary>
/// Holds a colour as hue in degrees and saturation and brightness as fractions. Every setter and
/// the numeric constructor clamp their input into range, and conversions to and from Color go
/// through ColorMath.
/// </summary>
internal sealed class HsvColor2
{
    /// <summary>
    /// This is a single shared instance with all three components at zero. Its setters mutate that
    /// shared object.
    /// </summary>
    internal static readonly HsvColor2 Default = new HsvColor2();

    private double hue;

    private double saturation;

    private double brightness;

    internal double GetHue()
    {
        return this.hue;
    }

    internal void SetHue(double value)
    {
        // Hue is clamped to 0 to 360. For example, 400 becomes 360 and -10 becomes 0. NaN fails
        // both comparisons and is stored unchanged.
        this.hue = ((value > 360.0) ? 360.0 : ((value < 0.0) ? 0.0 : value));
    }

    internal double GetSaturation()
    {
        return this.saturation;
    }

    internal void SetSaturation(double value)
    {
        // Saturation is clamped to 0 to 1. For example, 1.5 becomes 1 and -0.2 becomes 0. NaN
        // passes through as it does for hue.
        this.saturation = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
    }

    internal double GetBrightness()
    {
        return this.brightness;
    }

    internal void SetBrightness(double value)
    {
        // Brightness follows the same 0 to 1 clamp as saturation.
        this.brightness = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
    }

    /// <summary>
    /// Combines the three component hashes with XOR. Colours whose components are swapped among
    /// themselves can therefore share a hash.
    /// </summary>
    public override int GetHashCode()
    {
        double v = this.GetHue();
        double v2 = this.GetSaturation();
        double v3 = this.GetBrightness();
        return v.GetHashCode() ^ v2.GetHashCode() ^ v3.GetHashCode();
    }

    internal Color ToColor()
    {
        // A fresh copy is passed to ColorMath.FromHsl, so the conversion cannot alter this
        // object's fields.
        HsvColor2 hsl = new HsvColor2(this.GetHue(), this.GetSaturation(), this.GetBrightness());
        return ColorMath.FromHsl(hsl);
    }

    internal void SetColor(Color color)
    {
        // The three fields are copied from ColorMath's result directly rather than through the
        // setters, so no clamping is applied at this step.
        HsvColor2 v = ColorMath.ToHsl(color);
        this.hue = v.GetHue();
        this.saturation = v.GetSaturation();
        this.brightness = v.GetBrightness();
    }

    internal HsvColor2()
    {
        this.hue = 0.0;
        this.saturation = 0.0;
        this.brightness = 0.0;
    }

    /// <summary>
    /// Applies the same clamps as the three setters. For example, (370, 0.5, -1) is stored as (360,
    /// 0.5, 0).
    /// </summary>
    internal HsvColor2(double hue, double saturation, double brightness)
    {
        this.hue = ((hue > 360.0) ? 360.0 : ((hue < 0.0) ? 0.0 : hue));
        this.saturation = ((saturation > 1.0) ? 1.0 : ((saturation < 0.0) ? 0.0 : saturation));
        this.brightness = ((brightness > 1.0) ? 1.0 : ((brightness < 0.0) ? 0.0 : brightness));
    }

    /// <summary>
    /// Like SetColor, this takes the components from ColorMath.ToHsl and assigns them without
    /// clamping.
    /// </summary>
    internal HsvColor2(Color color)
    {
        HsvColor2 v = ColorMath.ToHsl(color);
        this.hue = v.GetHue();
        this.saturation = v.GetSaturation();
        this.brightness = v.GetBrightness();
    }
}

/// <summary>
/// Holds the fixed alphabet sizes and special codes of Deflate Huffman coding. The values are
/// static readonly rather than const, so initializers run in declaration order.
/// LiteralLengthCodeCount must therefore stay below the two fields it adds, or it would read them
/// as 0.
/// </summary>
internal static class DeflateConstants
{
    /// <summary>
    /// No Huffman code in a Deflate block may be longer than 15 bits.
    /// </summary>
    internal static readonly int MaxBitLength = 15;

    /// <summary>
    /// The code-length alphabet has 19 symbols, 0 through 18. Symbols 0 to 15 are literal code
    /// lengths, and 16 to 18 are the repeat codes below.
    /// </summary>
    internal static readonly int CodeLengthCodeCount = 19;

    /// <summary>
    /// There are 30 distance codes, 0 through 29.
    /// </summary>
    internal static readonly int DistanceCodeCount = 30;

    /// <summary>
    /// Symbols 0 to 255 are literal bytes.
    /// </summary>
    internal static readonly int LiteralCount = 256;

    internal static readonly int LengthCodeCount = 29;

    /// <summary>
    /// The result is 256 + 1 + 29 = 286. The +1 is the end-of-block symbol 256, and length codes
    /// occupy 257 through 285.
    /// </summary>
    internal static readonly int LiteralLengthCodeCount = DeflateConstants.LiteralCount + 1 + DeflateConstants.LengthCodeCount;

    /// <summary>
    /// Code-length codes are themselves Huffman coded with at most 7 bits each.
    /// </summary>
    internal static readonly int CodeLengthBitLimit = 7;

    /// <summary>
    /// Code 16 repeats the previous code length 3 to 6 times, taking 2 extra bits.
    /// </summary>
    internal static readonly int CopyPreviousCode = 16;

    /// <summary>
    /// Code 17 emits 3 to 10 zero lengths, taking 3 extra bits.
    /// </summary>
    internal static readonly int RepeatZeroShortCode = 17;

    /// <summary>
    /// Code 18 emits 11 to 138 zero lengths, taking 7 extra bits.
    /// </summary>
    internal static readonly int RepeatZeroLongCode = 18;
}
