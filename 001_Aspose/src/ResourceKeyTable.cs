/// <summary>
/// Holds a fixed set of readonly SlotKey fields created in the constructor from an int constant and
/// a small number, plus a lock flag that callers read and set through the two IsLocked overloads.
/// </summary>
internal sealed class ResourceKeyTable
{
	/// <summary>
	/// Returns the value last passed to IsLocked(bool), or false if it was never set.
	/// </summary>
	public bool IsLocked()
	{
		return this.isLocked;
	}

	/// <summary>
	/// Only records the value. Nothing in this class consults it, so setting it does not by itself
	/// block use of the keys.
	/// </summary>
	public void IsLocked(bool c)
	{
		this.isLocked = c;
	}

	/// <summary>
	/// The assignments run in a different order from the declarations, so look a key up by its
	/// name. Most keys pass 11 as the second argument; the others use values from 0 to 12. Because
	/// the fields are readonly, none of them can be reassigned once this constructor finishes.
	/// </summary>
	public ResourceKeyTable()
	{
		this.Key092 = new SlotKey(1501276660, 11);
		this.Key150 = new SlotKey(630812536, 11);
		this.Key078 = new SlotKey(1557080165, 2);
		this.Key071 = new SlotKey(767507034, 11);
		this.Key201 = new SlotKey(-1135577425, 11);
		this.Key085 = new SlotKey(1950525664, 11);
		this.Key056 = new SlotKey(1626277672, 11);
		this.Key137 = new SlotKey(338473047, 11);
		this.Key076 = new SlotKey(-1917699976, 11);
		this.Key032 = new SlotKey(-1473856047, 3);
		this.Key167 = new SlotKey(1695674495, 2);
		this.Key039 = new SlotKey(2097201321, 2);
		this.Key189 = new SlotKey(-798814366, 11);
		this.Key130 = new SlotKey(1411100012, 11);
		this.Key094 = new SlotKey(1013106552, 11);
		this.Key197 = new SlotKey(-1229400042, 11);
		this.Key046 = new SlotKey(72396218, 11);
		this.Key021 = new SlotKey(-1604529078, 11);
		this.Key025 = new SlotKey(-267458078, 11);
		this.Key074 = new SlotKey(400668498, 11);
		this.Key059 = new SlotKey(-1405193776, 3);
		this.Key176 = new SlotKey(1274311408, 11);
		this.Key012 = new SlotKey(-520466143, 11);
		this.Key089 = new SlotKey(-1918152672, 2);
		this.Key090 = new SlotKey(-495278140, 11);
		this.Key075 = new SlotKey(972236988, 11);
		this.Key028 = new SlotKey(947887274, 11);
		this.Key083 = new SlotKey(-1089975128, 6);
		this.Key206 = new SlotKey(-825387547, 11);
		this.Key045 = new SlotKey(-1662389778, 11);
		this.Key043 = new SlotKey(-1508313416, 1);
		this.Key126 = new SlotKey(1841838669, 1);
		this.Key097 = new SlotKey(1486815942, 11);
		this.Key006 = new SlotKey(978449922, 11);
		this.Key138 = new SlotKey(1874333182, 6);
		this.Key199 = new SlotKey(-6504728, 2);
		this.Key052 = new SlotKey(-1588392827, 11);
		this.Key109 = new SlotKey(215994085, 11);
		this.Key047 = new SlotKey(-830989219, 11);
		this.Key082 = new SlotKey(-1125039513, 11);
		this.Key034 = new SlotKey(1981803196, 2);
		this.Key147 = new SlotKey(247717438, 11);
		this.Key004 = new SlotKey(1879001782, 11);
		this.Key104 = new SlotKey(1537248904, 2);
		this.Key143 = new SlotKey(-676796139, 2);
		this.Key183 = new SlotKey(-12761277, 11);
		this.Key095 = new SlotKey(276836379, 11);
		this.Key001 = new SlotKey(581956280, 11);
		this.Key155 = new SlotKey(469371561, 11);
		this.Key116 = new SlotKey(1738266554, 2);
		this.Key210 = new SlotKey(1876991281, 12);
		this.Key117 = new SlotKey(-1835708259, 11);
		this.Key182 = new SlotKey(1557934262, 2);
		this.Key005 = new SlotKey(-1552005660, 11);
		this.Key136 = new SlotKey(-11702543, 11);
		this.Key111 = new SlotKey(-1016158418, 1);
		this.Key048 = new SlotKey(2034915602, 11);
		this.Key162 = new SlotKey(-1936600257, 11);
		this.Key185 = new SlotKey(1356584261, 11);
		this.Key017 = new SlotKey(-1075300354, 2);
		this.Key055 = new SlotKey(2106993265, 11);
		this.Key139 = new SlotKey(-798401412, 2);
		this.Key179 = new SlotKey(-495536431, 12);
		this.Key120 = new SlotKey(-73923838, 11);
		this.Key029 = new SlotKey(527661071, 1);
		this.Key060 = new SlotKey(1129021581, 2);
		this.Key081 = new SlotKey(-335478522, 3);
		this.Key023 = new SlotKey(791429317, 11);
		this.Key037 = new SlotKey(1190348428, 2);
		this.Key114 = new SlotKey(348807369, 11);
		this.Key186 = new SlotKey(1721477235, 1);
		this.Key134 = new SlotKey(-1700761191, 11);
		this.Key030 = new SlotKey(843266347, 11);
		this.Key200 = new SlotKey(1601347619, 11);
		this.Key102 = new SlotKey(1584553692, 4);
		this.Key205 = new SlotKey(536788504, 2);
		this.Key157 = new SlotKey(-577833070, 11);
		this.Key112 = new SlotKey(-1480972014, 2);
		this.Key026 = new SlotKey(-1683028926, 11);
		this.Key142 = new SlotKey(1060460529, 11);
		this.Key161 = new SlotKey(247328071, 11);
		this.Key149 = new SlotKey(385688167, 2);
		this.Key014 = new SlotKey(1465610454, 11);
		this.Key105 = new SlotKey(118667529, 11);
		this.Key159 = new SlotKey(-1998684380, 11);
		this.Key073 = new SlotKey(571869396, 11);
		this.Key177 = new SlotKey(1984897456, 11);
		this.Key002 = new SlotKey(780163642, 11);
		this.Key146 = new SlotKey(1623170890, 9);
		this.Key194 = new SlotKey(1598042929, 2);
		this.Key115 = new SlotKey(1456718913, 2);
		this.Key041 = new SlotKey(-1798359005, 12);
		this.Key135 = new SlotKey(-1272067385, 2);
		this.Key127 = new SlotKey(-99390046, 11);
		this.Key098 = new SlotKey(-698876836, 1);
		this.Key173 = new SlotKey(1160633003, 11);
		this.Key013 = new SlotKey(1155243364, 12);
		this.Key079 = new SlotKey(1043708171, 3);
		this.Key091 = new SlotKey(1467411894, 1);
		this.Key133 = new SlotKey(-1569345641, 2);
		this.Key195 = new SlotKey(1159688218, 11);
		this.Key080 = new SlotKey(1535359613, 11);
		this.Key151 = new SlotKey(1827913992, 11);
		this.Key038 = new SlotKey(-685233004, 11);
		this.Key010 = new SlotKey(-1865247346, 11);
		this.Key036 = new SlotKey(-1250933344, 11);
		this.Key125 = new SlotKey(-1625619502, 11);
		this.Key215 = new SlotKey(-2071584062, 11);
		this.Key169 = new SlotKey(-1523679615, 0);
		this.Key203 = new SlotKey(576188250, 11);
		this.Key132 = new SlotKey(-594963373, 11);
		this.Key049 = new SlotKey(98822475, 11);
		this.Key018 = new SlotKey(1812432241, 11);
		this.Key062 = new SlotKey(-1667565519, 2);
		this.Key057 = new SlotKey(-504876050, 2);
		this.Key050 = new SlotKey(235475090, 3);
		this.Key011 = new SlotKey(-412574032, 11);
		this.Key140 = new SlotKey(-1863733787, 11);
		this.Key209 = new SlotKey(-1166707725, 1);
		this.Key003 = new SlotKey(216330980, 11);
		this.Key152 = new SlotKey(630319916, 0);
		this.Key213 = new SlotKey(-471011382, 11);
		this.Key066 = new SlotKey(-851349707, 11);
		this.Key064 = new SlotKey(-1378108239, 11);
		this.Key007 = new SlotKey(1900225832, 2);
		this.Key008 = new SlotKey(98844757, 11);
		this.Key103 = new SlotKey(-1130803260, 2);
		this.Key093 = new SlotKey(-306223338, 11);
		this.Key044 = new SlotKey(261673689, 11);
		this.Key070 = new SlotKey(-1358511432, 2);
		this.Key009 = new SlotKey(190508545, 11);
		this.Key171 = new SlotKey(-1976993778, 2);
		this.Key163 = new SlotKey(918621477, 11);
		this.Key148 = new SlotKey(-159366349, 11);
		this.Key020 = new SlotKey(1561565994, 11);
		this.Key202 = new SlotKey(549745282, 11);
		this.Key196 = new SlotKey(478245981, 8);
		this.Key214 = new SlotKey(695370826, 11);
		this.Key019 = new SlotKey(-1460134273, 11);
		this.Key096 = new SlotKey(-1662886336, 11);
		this.Key088 = new SlotKey(1827482721, 2);
		this.Key181 = new SlotKey(-1657414044, 11);
		this.Key035 = new SlotKey(-1393843057, 11);
		this.Key122 = new SlotKey(-758410347, 11);
		this.Key113 = new SlotKey(-742016046, 2);
		this.Key119 = new SlotKey(1753607968, 11);
		this.Key160 = new SlotKey(-1677913078, 11);
		this.Key129 = new SlotKey(27601414, 11);
		this.Key172 = new SlotKey(-137338803, 11);
		this.Key077 = new SlotKey(976764447, 11);
		this.Key211 = new SlotKey(628839410, 11);
		this.Key051 = new SlotKey(-430973699, 11);
		this.Key068 = new SlotKey(1456032761, 11);
		this.Key207 = new SlotKey(-1057768696, 11);
		this.Key108 = new SlotKey(508316986, 12);
		this.Key087 = new SlotKey(-971417027, 11);
		this.Key016 = new SlotKey(294093922, 11);
		this.Key166 = new SlotKey(-1929815226, 12);
		this.Key054 = new SlotKey(-156047291, 11);
		this.Key067 = new SlotKey(-137163159, 11);
		this.Key158 = new SlotKey(-1183687393, 11);
		this.Key118 = new SlotKey(-1573309811, 11);
		this.Key212 = new SlotKey(504768684, 2);
		this.Key208 = new SlotKey(656095472, 11);
		this.Key121 = new SlotKey(562086189, 11);
		this.Key100 = new SlotKey(-1079634982, 3);
		this.Key144 = new SlotKey(1157160020, 11);
		this.Key145 = new SlotKey(963965774, 1);
		this.Key072 = new SlotKey(400110026, 11);
		this.Key101 = new SlotKey(-2108970144, 1);
		this.Key106 = new SlotKey(694893354, 11);
		this.Key187 = new SlotKey(1706036819, 11);
		this.Key180 = new SlotKey(1521833873, 11);
		this.Key086 = new SlotKey(892465734, 11);
		this.Key131 = new SlotKey(858856485, 11);
		this.Key110 = new SlotKey(1431497434, 1);
		this.Key141 = new SlotKey(-492060701, 11);
		this.Key015 = new SlotKey(-1756816156, 11);
		this.Key156 = new SlotKey(750202160, 11);
		this.Key022 = new SlotKey(1220185481, 11);
		this.Key033 = new SlotKey(-693377776, 11);
		this.Key188 = new SlotKey(1129898265, 11);
		this.Key175 = new SlotKey(1020803860, 1);
		this.Key164 = new SlotKey(1791258387, 2);
		this.Key084 = new SlotKey(148630770, 11);
		this.Key178 = new SlotKey(-2083012940, 11);
		this.Key204 = new SlotKey(1265139919, 11);
		this.Key174 = new SlotKey(1578473252, 11);
		this.Key184 = new SlotKey(257769222, 11);
		this.Key154 = new SlotKey(434327522, 11);
		this.Key190 = new SlotKey(-385943224, 1);
		this.Key168 = new SlotKey(-193338625, 11);
		this.Key170 = new SlotKey(1371872781, 11);
		this.Key040 = new SlotKey(1645026778, 11);
		this.Key198 = new SlotKey(-1635490974, 11);
		this.Key099 = new SlotKey(1342088977, 2);
		this.Key042 = new SlotKey(1189313588, 11);
		this.Key061 = new SlotKey(1714505691, 11);
		this.Key063 = new SlotKey(-1216105548, 11);
		this.Key058 = new SlotKey(-1319258146, 11);
		this.Key192 = new SlotKey(-571371547, 11);
		this.Key123 = new SlotKey(-143073495, 11);
		this.Key053 = new SlotKey(1173784642, 11);
		this.Key193 = new SlotKey(1801580520, 10);
		this.Key128 = new SlotKey(1772132916, 11);
		this.Key065 = new SlotKey(-862437511, 11);
		this.Key191 = new SlotKey(2001375135, 11);
		this.Key153 = new SlotKey(209374954, 11);
		this.Key069 = new SlotKey(581244401, 11);
		this.Key107 = new SlotKey(-331742427, 11);
		this.Key031 = new SlotKey(1510117079, 1);
		this.Key027 = new SlotKey(1058694858, 11);
		this.Key124 = new SlotKey(1691461069, 11);
		this.Key024 = new SlotKey(1599204758, 11);
		this.Key165 = new SlotKey(898009796, 11);
	}

	/// <summary>
	/// The numeric suffix only orders the declarations; it matches neither the constructor's order
	/// nor any argument.
	/// </summary>
	public readonly SlotKey Key001;

	public readonly SlotKey Key002;

	public readonly SlotKey Key003;

	public readonly SlotKey Key004;

	public readonly SlotKey Key005;

	public readonly SlotKey Key006;

	public readonly SlotKey Key007;

	public readonly SlotKey Key008;

	public readonly SlotKey Key009;

	public readonly SlotKey Key010;

	public readonly SlotKey Key011;

	public readonly SlotKey Key012;

	public readonly SlotKey Key013;

	public readonly SlotKey Key014;

	public readonly SlotKey Key015;

	public readonly SlotKey Key016;

	public readonly SlotKey Key017;

	public readonly SlotKey Key018;

	public readonly SlotKey Key019;

	public readonly SlotKey Key020;

	public readonly SlotKey Key021;

	public readonly SlotKey Key022;

	public readonly SlotKey Key023;

	public readonly SlotKey Key024;

	public readonly SlotKey Key025;

	public readonly SlotKey Key026;

	public readonly SlotKey Key027;

	public readonly SlotKey Key028;

	public readonly SlotKey Key029;

	public readonly SlotKey Key030;

	public readonly SlotKey Key031;

	public readonly SlotKey Key032;

	public readonly SlotKey Key033;

	public readonly SlotKey Key034;

	public readonly SlotKey Key035;

	public readonly SlotKey Key036;

	public readonly SlotKey Key037;

	public readonly SlotKey Key038;

	public readonly SlotKey Key039;

	public readonly SlotKey Key040;

	public readonly SlotKey Key041;

	public readonly SlotKey Key042;

	public readonly SlotKey Key043;

	public readonly SlotKey Key044;

	public readonly SlotKey Key045;

	public readonly SlotKey Key046;

	public readonly SlotKey Key047;

	public readonly SlotKey Key048;

	public readonly SlotKey Key049;

	public readonly SlotKey Key050;

	public readonly SlotKey Key051;

	public readonly SlotKey Key052;

	public readonly SlotKey Key053;

	public readonly SlotKey Key054;

	public readonly SlotKey Key055;

	public readonly SlotKey Key056;

	public readonly SlotKey Key057;

	public readonly SlotKey Key058;

	public readonly SlotKey Key059;

	public readonly SlotKey Key060;

	public readonly SlotKey Key061;

	public readonly SlotKey Key062;

	public readonly SlotKey Key063;

	public readonly SlotKey Key064;

	public readonly SlotKey Key065;

	public readonly SlotKey Key066;

	public readonly SlotKey Key067;

	public readonly SlotKey Key068;

	public readonly SlotKey Key069;

	public readonly SlotKey Key070;

	public readonly SlotKey Key071;

	public readonly SlotKey Key072;

	public readonly SlotKey Key073;

	public readonly SlotKey Key074;

	public readonly SlotKey Key075;

	public readonly SlotKey Key076;

	public readonly SlotKey Key077;

	public readonly SlotKey Key078;

	public readonly SlotKey Key079;

	public readonly SlotKey Key080;

	public readonly SlotKey Key081;

	public readonly SlotKey Key082;

	public readonly SlotKey Key083;

	public readonly SlotKey Key084;

	public readonly SlotKey Key085;

	public readonly SlotKey Key086;

	public readonly SlotKey Key087;

	public readonly SlotKey Key088;

	public readonly SlotKey Key089;

	public readonly SlotKey Key090;

	public readonly SlotKey Key091;

	public readonly SlotKey Key092;

	public readonly SlotKey Key093;

	public readonly SlotKey Key094;

	public readonly SlotKey Key095;

	public readonly SlotKey Key096;

	public readonly SlotKey Key097;

	public readonly SlotKey Key098;

	public readonly SlotKey Key099;

	public readonly SlotKey Key100;

	/// <summary>
	/// This is the only field in the class that can change after construction.
	/// </summary>
	private bool isLocked;

	public readonly SlotKey Key101;

	public readonly SlotKey Key102;

	public readonly SlotKey Key103;

	public readonly SlotKey Key104;

	public readonly SlotKey Key105;

	public readonly SlotKey Key106;

	public readonly SlotKey Key107;

	public readonly SlotKey Key108;

	public readonly SlotKey Key109;

	public readonly SlotKey Key110;

	public readonly SlotKey Key111;

	public readonly SlotKey Key112;

	public readonly SlotKey Key113;

	public readonly SlotKey Key114;

	public readonly SlotKey Key115;

	public readonly SlotKey Key116;

	public readonly SlotKey Key117;

	public readonly SlotKey Key118;

	public readonly SlotKey Key119;

	public readonly SlotKey Key120;

	public readonly SlotKey Key121;

	public readonly SlotKey Key122;

	public readonly SlotKey Key123;

	public readonly SlotKey Key124;

	public readonly SlotKey Key125;

	public readonly SlotKey Key126;

	public readonly SlotKey Key127;

	public readonly SlotKey Key128;

	public readonly SlotKey Key129;

	public readonly SlotKey Key130;

	public readonly SlotKey Key131;

	public readonly SlotKey Key132;

	public readonly SlotKey Key133;

	public readonly SlotKey Key134;

	public readonly SlotKey Key135;

	public readonly SlotKey Key136;

	public readonly SlotKey Key137;

	public readonly SlotKey Key138;

	public readonly SlotKey Key139;

	public readonly SlotKey Key140;

	public readonly SlotKey Key141;

	public readonly SlotKey Key142;

	public readonly SlotKey Key143;

	public readonly SlotKey Key144;

	public readonly SlotKey Key145;

	public readonly SlotKey Key146;

	public readonly SlotKey Key147;

	public readonly SlotKey Key148;

	public readonly SlotKey Key149;

	public readonly SlotKey Key150;

	public readonly SlotKey Key151;

	public readonly SlotKey Key152;

	public readonly SlotKey Key153;

	public readonly SlotKey Key154;

	public readonly SlotKey Key155;

	public readonly SlotKey Key156;

	public readonly SlotKey Key157;

	public readonly SlotKey Key158;

	public readonly SlotKey Key159;

	public readonly SlotKey Key160;

	public readonly SlotKey Key161;

	public readonly SlotKey Key162;

	public readonly SlotKey Key163;

	public readonly SlotKey Key164;

	public readonly SlotKey Key165;

	public readonly SlotKey Key166;

	public readonly SlotKey Key167;

	public readonly SlotKey Key168;

	public readonly SlotKey Key169;

	public readonly SlotKey Key170;

	public readonly SlotKey Key171;

	public readonly SlotKey Key172;

	public readonly SlotKey Key173;

	public readonly SlotKey Key174;

	public readonly SlotKey Key175;

	public readonly SlotKey Key176;

	public readonly SlotKey Key177;

	public readonly SlotKey Key178;

	public readonly SlotKey Key179;

	public readonly SlotKey Key180;

	public readonly SlotKey Key181;

	public readonly SlotKey Key182;

	public readonly SlotKey Key183;

	public readonly SlotKey Key184;

	public readonly SlotKey Key185;

	public readonly SlotKey Key186;

	public readonly SlotKey Key187;

	public readonly SlotKey Key188;

	public readonly SlotKey Key189;

	public readonly SlotKey Key190;

	public readonly SlotKey Key191;

	public readonly SlotKey Key192;

	public readonly SlotKey Key193;

	public readonly SlotKey Key194;

	public readonly SlotKey Key195;

	public readonly SlotKey Key196;

	public readonly SlotKey Key197;

	public readonly SlotKey Key198;

	public readonly SlotKey Key199;

	public readonly SlotKey Key200;

	public readonly SlotKey Key201;

	public readonly SlotKey Key202;

	public readonly SlotKey Key203;

	public readonly SlotKey Key204;

	public readonly SlotKey Key205;

	public readonly SlotKey Key206;

	public readonly SlotKey Key207;

	public readonly SlotKey Key208;

	public readonly SlotKey Key209;

	public readonly SlotKey Key210;

	public readonly SlotKey Key211;

	public readonly SlotKey Key212;

	public readonly SlotKey Key213;

	public readonly SlotKey Key214;

	public readonly SlotKey Key215;
}
