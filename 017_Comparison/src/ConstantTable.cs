/// <summary>
/// Holds a fixed table of PackedKey values exposed as public readonly fields named HashConstant001
/// to HashConstant215. The constructor builds the values from pairs of integer literals, so the
/// same object contents result for every instance. Because the fields are readonly, nothing outside
/// the constructor can replace a value once the object exists, and callers read the values directly
/// as fields.
/// </summary>
internal sealed class ConstantTable
{
    /// <summary>
    /// Fields are declared in numeric order, but the constructor assigns them in a different order.
    /// The numeric suffix, not the assignment order, identifies a value.
    /// </summary>
    public readonly PackedKey HashConstant001;
    public readonly PackedKey HashConstant002;
    public readonly PackedKey HashConstant003;
    public readonly PackedKey HashConstant004;
    public readonly PackedKey HashConstant005;
    public readonly PackedKey HashConstant006;
    public readonly PackedKey HashConstant007;
    public readonly PackedKey HashConstant008;
    public readonly PackedKey HashConstant009;
    public readonly PackedKey HashConstant010;
    public readonly PackedKey HashConstant011;
    public readonly PackedKey HashConstant012;
    public readonly PackedKey HashConstant013;
    public readonly PackedKey HashConstant014;
    public readonly PackedKey HashConstant015;
    public readonly PackedKey HashConstant016;
    public readonly PackedKey HashConstant017;
    public readonly PackedKey HashConstant018;
    public readonly PackedKey HashConstant019;
    public readonly PackedKey HashConstant020;
    public readonly PackedKey HashConstant021;
    public readonly PackedKey HashConstant022;
    public readonly PackedKey HashConstant023;
    public readonly PackedKey HashConstant024;
    public readonly PackedKey HashConstant025;
    public readonly PackedKey HashConstant026;
    public readonly PackedKey HashConstant027;
    public readonly PackedKey HashConstant028;
    public readonly PackedKey HashConstant029;
    public readonly PackedKey HashConstant030;
    public readonly PackedKey HashConstant031;
    public readonly PackedKey HashConstant032;
    public readonly PackedKey HashConstant033;
    public readonly PackedKey HashConstant034;
    public readonly PackedKey HashConstant035;
    public readonly PackedKey HashConstant036;
    public readonly PackedKey HashConstant037;
    public readonly PackedKey HashConstant038;
    public readonly PackedKey HashConstant039;
    public readonly PackedKey HashConstant040;
    public readonly PackedKey HashConstant041;
    public readonly PackedKey HashConstant042;
    public readonly PackedKey HashConstant043;
    public readonly PackedKey HashConstant044;
    public readonly PackedKey HashConstant045;
    public readonly PackedKey HashConstant046;
    public readonly PackedKey HashConstant047;
    public readonly PackedKey HashConstant048;
    public readonly PackedKey HashConstant049;
    public readonly PackedKey HashConstant050;
    public readonly PackedKey HashConstant051;
    public readonly PackedKey HashConstant052;
    /// <summary>
    /// The constructor does not set this bool, so it holds false once construction finishes.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// The numbering simply continues past the flag above, so declaration position carries no
    /// meaning for the values.
    /// </summary>
    public readonly PackedKey HashConstant053;
    public readonly PackedKey HashConstant054;
    public readonly PackedKey HashConstant055;
    public readonly PackedKey HashConstant056;
    public readonly PackedKey HashConstant057;
    public readonly PackedKey HashConstant058;
    public readonly PackedKey HashConstant059;
    public readonly PackedKey HashConstant060;
    public readonly PackedKey HashConstant061;
    public readonly PackedKey HashConstant062;
    public readonly PackedKey HashConstant063;
    public readonly PackedKey HashConstant064;
    public readonly PackedKey HashConstant065;
    public readonly PackedKey HashConstant066;
    public readonly PackedKey HashConstant067;
    public readonly PackedKey HashConstant068;
    public readonly PackedKey HashConstant069;
    public readonly PackedKey HashConstant070;
    public readonly PackedKey HashConstant071;
    public readonly PackedKey HashConstant072;
    public readonly PackedKey HashConstant073;
    public readonly PackedKey HashConstant074;
    public readonly PackedKey HashConstant075;
    public readonly PackedKey HashConstant076;
    public readonly PackedKey HashConstant077;
    public readonly PackedKey HashConstant078;
    public readonly PackedKey HashConstant079;
    public readonly PackedKey HashConstant080;
    public readonly PackedKey HashConstant081;
    public readonly PackedKey HashConstant082;
    public readonly PackedKey HashConstant083;
    public readonly PackedKey HashConstant084;
    public readonly PackedKey HashConstant085;
    public readonly PackedKey HashConstant086;
    public readonly PackedKey HashConstant087;
    public readonly PackedKey HashConstant088;
    public readonly PackedKey HashConstant089;
    public readonly PackedKey HashConstant090;
    public readonly PackedKey HashConstant091;
    public readonly PackedKey HashConstant092;
    public readonly PackedKey HashConstant093;
    public readonly PackedKey HashConstant094;
    public readonly PackedKey HashConstant095;
    public readonly PackedKey HashConstant096;
    public readonly PackedKey HashConstant097;
    public readonly PackedKey HashConstant098;
    public readonly PackedKey HashConstant099;
    public readonly PackedKey HashConstant100;
    public readonly PackedKey HashConstant101;
    public readonly PackedKey HashConstant102;
    public readonly PackedKey HashConstant103;
    public readonly PackedKey HashConstant104;
    public readonly PackedKey HashConstant105;
    public readonly PackedKey HashConstant106;
    public readonly PackedKey HashConstant107;
    public readonly PackedKey HashConstant108;
    public readonly PackedKey HashConstant109;
    public readonly PackedKey HashConstant110;
    public readonly PackedKey HashConstant111;
    public readonly PackedKey HashConstant112;
    public readonly PackedKey HashConstant113;
    public readonly PackedKey HashConstant114;
    public readonly PackedKey HashConstant115;
    public readonly PackedKey HashConstant116;
    public readonly PackedKey HashConstant117;
    public readonly PackedKey HashConstant118;
    public readonly PackedKey HashConstant119;
    public readonly PackedKey HashConstant120;
    public readonly PackedKey HashConstant121;
    public readonly PackedKey HashConstant122;
    public readonly PackedKey HashConstant123;
    public readonly PackedKey HashConstant124;
    public readonly PackedKey HashConstant125;
    public readonly PackedKey HashConstant126;
    public readonly PackedKey HashConstant127;
    public readonly PackedKey HashConstant128;
    public readonly PackedKey HashConstant129;
    public readonly PackedKey HashConstant130;
    public readonly PackedKey HashConstant131;
    public readonly PackedKey HashConstant132;
    public readonly PackedKey HashConstant133;
    public readonly PackedKey HashConstant134;
    public readonly PackedKey HashConstant135;
    public readonly PackedKey HashConstant136;
    public readonly PackedKey HashConstant137;
    public readonly PackedKey HashConstant138;
    public readonly PackedKey HashConstant139;
    public readonly PackedKey HashConstant140;
    public readonly PackedKey HashConstant141;
    public readonly PackedKey HashConstant142;
    public readonly PackedKey HashConstant143;
    public readonly PackedKey HashConstant144;
    public readonly PackedKey HashConstant145;
    public readonly PackedKey HashConstant146;
    public readonly PackedKey HashConstant147;
    public readonly PackedKey HashConstant148;
    public readonly PackedKey HashConstant149;
    public readonly PackedKey HashConstant150;
    public readonly PackedKey HashConstant151;
    public readonly PackedKey HashConstant152;
    public readonly PackedKey HashConstant153;
    public readonly PackedKey HashConstant154;
    public readonly PackedKey HashConstant155;
    public readonly PackedKey HashConstant156;
    public readonly PackedKey HashConstant157;
    public readonly PackedKey HashConstant158;
    public readonly PackedKey HashConstant159;
    public readonly PackedKey HashConstant160;
    public readonly PackedKey HashConstant161;
    public readonly PackedKey HashConstant162;
    public readonly PackedKey HashConstant163;
    public readonly PackedKey HashConstant164;
    public readonly PackedKey HashConstant165;
    public readonly PackedKey HashConstant166;
    public readonly PackedKey HashConstant167;
    public readonly PackedKey HashConstant168;
    public readonly PackedKey HashConstant169;
    public readonly PackedKey HashConstant170;
    public readonly PackedKey HashConstant171;
    public readonly PackedKey HashConstant172;
    public readonly PackedKey HashConstant173;
    public readonly PackedKey HashConstant174;
    public readonly PackedKey HashConstant175;
    public readonly PackedKey HashConstant176;
    public readonly PackedKey HashConstant177;
    public readonly PackedKey HashConstant178;
    public readonly PackedKey HashConstant179;
    public readonly PackedKey HashConstant180;
    public readonly PackedKey HashConstant181;
    public readonly PackedKey HashConstant182;
    public readonly PackedKey HashConstant183;
    public readonly PackedKey HashConstant184;
    public readonly PackedKey HashConstant185;
    public readonly PackedKey HashConstant186;
    public readonly PackedKey HashConstant187;
    public readonly PackedKey HashConstant188;
    public readonly PackedKey HashConstant189;
    public readonly PackedKey HashConstant190;
    public readonly PackedKey HashConstant191;
    public readonly PackedKey HashConstant192;
    public readonly PackedKey HashConstant193;
    public readonly PackedKey HashConstant194;
    public readonly PackedKey HashConstant195;
    public readonly PackedKey HashConstant196;
    public readonly PackedKey HashConstant197;
    public readonly PackedKey HashConstant198;
    public readonly PackedKey HashConstant199;
    public readonly PackedKey HashConstant200;
    public readonly PackedKey HashConstant201;
    public readonly PackedKey HashConstant202;
    public readonly PackedKey HashConstant203;
    public readonly PackedKey HashConstant204;
    public readonly PackedKey HashConstant205;
    public readonly PackedKey HashConstant206;
    public readonly PackedKey HashConstant207;
    public readonly PackedKey HashConstant208;
    public readonly PackedKey HashConstant209;
    public readonly PackedKey HashConstant210;
    public readonly PackedKey HashConstant211;
    public readonly PackedKey HashConstant212;
    public readonly PackedKey HashConstant213;
    public readonly PackedKey HashConstant214;
    public readonly PackedKey HashConstant215;
    /// <summary>
    /// C# lets readonly instance fields be written only here or in field initializers, so this is
    /// the one place where a value can change. The assignments do not depend on each other, so
    /// reordering them does not alter the table.
    /// </summary>
    public ConstantTable()
    {
        // The first argument is a signed 32-bit literal and may be negative. The second is a small
        // integer, 11 on most of the lines below and 1, 2 or 3 on many others.
        this.HashConstant070 = new PackedKey(1925802690, 3);
        this.HashConstant059 = new PackedKey(386155978, 2);
        this.HashConstant018 = new PackedKey(-271726559, 11);
        this.HashConstant212 = new PackedKey(136867918, 11);
        this.HashConstant005 = new PackedKey(-569832810, 11);
        this.HashConstant048 = new PackedKey(2132511354, 2);
        this.HashConstant158 = new PackedKey(861235876, 11);
        this.HashConstant162 = new PackedKey(-1966820816, 11);
        this.HashConstant190 = new PackedKey(1864946338, 3);
        this.HashConstant194 = new PackedKey(-598519505, 1);
        this.HashConstant012 = new PackedKey(1321575109, 1);
        this.HashConstant122 = new PackedKey(1810214799, 11);
        this.HashConstant186 = new PackedKey(346980235, 11);
        this.HashConstant096 = new PackedKey(-1626876714, 2);
        this.HashConstant141 = new PackedKey(650808834, 11);
        this.HashConstant016 = new PackedKey(-1421145890, 2);
        this.HashConstant202 = new PackedKey(-2041690176, 1);
        this.HashConstant168 = new PackedKey(1805392393, 11);
        this.HashConstant046 = new PackedKey(-1758094317, 11);
        this.HashConstant082 = new PackedKey(841280540, 11);
        this.HashConstant020 = new PackedKey(1357829482, 11);
        this.HashConstant185 = new PackedKey(-612024888, 11);
        this.HashConstant196 = new PackedKey(252205310, 1);
        // One of the six entries whose second argument is 12, the highest value the table uses.
        this.HashConstant206 = new PackedKey(1156732585, 12);
        this.HashConstant008 = new PackedKey(1591729998, 3);
        this.HashConstant060 = new PackedKey(-1670963391, 11);
        this.HashConstant214 = new PackedKey(-1776093742, 11);
        this.HashConstant095 = new PackedKey(-1003657598, 2);
        this.HashConstant156 = new PackedKey(-1399716052, 11);
        this.HashConstant125 = new PackedKey(-1486883720, 11);
        this.HashConstant128 = new PackedKey(1786983510, 11);
        this.HashConstant145 = new PackedKey(1064122263, 11);
        this.HashConstant193 = new PackedKey(1553825438, 11);
        this.HashConstant198 = new PackedKey(-1232797026, 2);
        this.HashConstant134 = new PackedKey(114660034, 11);
        this.HashConstant038 = new PackedKey(1402072054, 2);
        this.HashConstant124 = new PackedKey(-400155614, 11);
        this.HashConstant058 = new PackedKey(-353309659, 11);
        this.HashConstant084 = new PackedKey(-222982751, 11);
        this.HashConstant209 = new PackedKey(-714776553, 11);
        this.HashConstant002 = new PackedKey(1388873159, 2);
        this.HashConstant017 = new PackedKey(-1320493545, 11);
        this.HashConstant189 = new PackedKey(1693321553, 11);
        this.HashConstant161 = new PackedKey(599631882, 11);
        this.HashConstant160 = new PackedKey(457848514, 2);
        this.HashConstant073 = new PackedKey(-899225727, 2);
        this.HashConstant078 = new PackedKey(1991972471, 11);
        this.HashConstant025 = new PackedKey(-1071022392, 11);
        this.HashConstant171 = new PackedKey(-626203477, 11);
        this.HashConstant093 = new PackedKey(819635823, 11);
        this.HashConstant090 = new PackedKey(-1624562434, 11);
        this.HashConstant173 = new PackedKey(-636424736, 11);
        this.HashConstant174 = new PackedKey(-1509221223, 11);
        this.HashConstant004 = new PackedKey(-218387178, 2);
        this.HashConstant042 = new PackedKey(-658226773, 11);
        this.HashConstant140 = new PackedKey(231581933, 11);
        this.HashConstant148 = new PackedKey(18452286, 11);
        this.HashConstant074 = new PackedKey(-1292003008, 11);
        this.HashConstant178 = new PackedKey(1705347103, 11);
        this.HashConstant104 = new PackedKey(-1933690442, 2);
        this.HashConstant195 = new PackedKey(1911146598, 11);
        this.HashConstant009 = new PackedKey(-1707800384, 11);
        this.HashConstant129 = new PackedKey(696763167, 11);
        this.HashConstant077 = new PackedKey(2014473338, 11);
        this.HashConstant086 = new PackedKey(-486210618, 11);
        this.HashConstant055 = new PackedKey(-1269723267, 11);
        this.HashConstant142 = new PackedKey(-464446422, 11);
        this.HashConstant100 = new PackedKey(445203021, 11);
        this.HashConstant179 = new PackedKey(1557018457, 11);
        this.HashConstant066 = new PackedKey(1741944488, 2);
        this.HashConstant039 = new PackedKey(958446263, 11);
        this.HashConstant208 = new PackedKey(1042686021, 2);
        this.HashConstant197 = new PackedKey(-2009509507, 11);
        this.HashConstant032 = new PackedKey(-2113481865, 2);
        this.HashConstant205 = new PackedKey(-1207927498, 2);
        this.HashConstant030 = new PackedKey(-145862339, 3);
        this.HashConstant121 = new PackedKey(100018148, 11);
        this.HashConstant110 = new PackedKey(-1597387323, 1);
        this.HashConstant045 = new PackedKey(2066528697, 11);
        this.HashConstant068 = new PackedKey(1417733432, 11);
        this.HashConstant126 = new PackedKey(1516780253, 2);
        this.HashConstant015 = new PackedKey(343625524, 11);
        this.HashConstant001 = new PackedKey(47762298, 11);
        // One of two entries with 6 as the second argument; the other is HashConstant180.
        this.HashConstant150 = new PackedKey(-1058376135, 6);
        this.HashConstant044 = new PackedKey(1591647789, 11);
        this.HashConstant050 = new PackedKey(953133356, 11);
        // The only entry whose second argument is 4.
        this.HashConstant065 = new PackedKey(463296721, 4);
        this.HashConstant041 = new PackedKey(-1130483981, 11);
        this.HashConstant114 = new PackedKey(983177711, 1);
        this.HashConstant051 = new PackedKey(-1643947387, 11);
        this.HashConstant172 = new PackedKey(1657389022, 1);
        this.HashConstant026 = new PackedKey(-994688150, 11);
        this.HashConstant107 = new PackedKey(-1140768727, 2);
        this.HashConstant098 = new PackedKey(676169903, 11);
        this.HashConstant027 = new PackedKey(-887287678, 11);
        this.HashConstant204 = new PackedKey(957301654, 11);
        this.HashConstant131 = new PackedKey(1708852243, 11);
        this.HashConstant182 = new PackedKey(894081738, 2);
        this.HashConstant105 = new PackedKey(2027940372, 11);
        this.HashConstant089 = new PackedKey(-610053822, 2);
        this.HashConstant180 = new PackedKey(2047412100, 6);
        this.HashConstant010 = new PackedKey(974904411, 11);
        this.HashConstant036 = new PackedKey(475980872, 11);
        this.HashConstant057 = new PackedKey(-944407548, 11);
        this.HashConstant151 = new PackedKey(-1706774875, 2);
        // The only entry whose second argument is 9.
        this.HashConstant133 = new PackedKey(-1319876154, 9);
        this.HashConstant043 = new PackedKey(244501484, 11);
        this.HashConstant014 = new PackedKey(1831940238, 11);
        this.HashConstant109 = new PackedKey(-1422284093, 11);
        this.HashConstant075 = new PackedKey(-750542804, 11);
        this.HashConstant210 = new PackedKey(1396947695, 11);
        this.HashConstant031 = new PackedKey(511133610, 11);
        this.HashConstant011 = new PackedKey(1765169921, 11);
        this.HashConstant117 = new PackedKey(925450081, 11);
        this.HashConstant115 = new PackedKey(639940893, 2);
        this.HashConstant139 = new PackedKey(-1922697741, 11);
        this.HashConstant033 = new PackedKey(1856276675, 11);
        this.HashConstant021 = new PackedKey(-1832695369, 11);
        this.HashConstant176 = new PackedKey(1593681234, 11);
        this.HashConstant037 = new PackedKey(1133996066, 1);
        this.HashConstant023 = new PackedKey(-1945732845, 11);
        this.HashConstant102 = new PackedKey(1644712471, 11);
        this.HashConstant157 = new PackedKey(805516896, 11);
        this.HashConstant136 = new PackedKey(53317616, 1);
        this.HashConstant127 = new PackedKey(-2134897961, 1);
        this.HashConstant067 = new PackedKey(-312655433, 11);
        this.HashConstant024 = new PackedKey(1132931710, 11);
        this.HashConstant169 = new PackedKey(79487249, 11);
        this.HashConstant152 = new PackedKey(2002722569, 2);
        this.HashConstant183 = new PackedKey(-851168470, 11);
        this.HashConstant211 = new PackedKey(1569355593, 11);
        this.HashConstant053 = new PackedKey(589915814, 11);
        this.HashConstant099 = new PackedKey(813158650, 11);
        this.HashConstant201 = new PackedKey(-1229735225, 11);
        this.HashConstant007 = new PackedKey(-1830553241, 12);
        this.HashConstant079 = new PackedKey(816636895, 2);
        this.HashConstant137 = new PackedKey(-1596734604, 11);
        this.HashConstant092 = new PackedKey(-967178851, 11);
        this.HashConstant119 = new PackedKey(-1143616805, 11);
        this.HashConstant130 = new PackedKey(1809384468, 11);
        this.HashConstant165 = new PackedKey(-10144607, 11);
        this.HashConstant175 = new PackedKey(160797253, 1);
        this.HashConstant123 = new PackedKey(654710027, 11);
        this.HashConstant213 = new PackedKey(-400164967, 11);
        this.HashConstant191 = new PackedKey(-1741844769, 11);
        // The only entry whose second argument is 8.
        this.HashConstant035 = new PackedKey(-1104666696, 8);
        this.HashConstant166 = new PackedKey(51870715, 11);
        this.HashConstant113 = new PackedKey(-687023445, 11);
        this.HashConstant087 = new PackedKey(-2029456547, 11);
        this.HashConstant028 = new PackedKey(90157744, 11);
        this.HashConstant013 = new PackedKey(-1724548798, 11);
        this.HashConstant167 = new PackedKey(703592164, 2);
        this.HashConstant097 = new PackedKey(1890396492, 11);
        this.HashConstant153 = new PackedKey(-2012139121, 11);
        this.HashConstant144 = new PackedKey(1167523548, 2);
        this.HashConstant159 = new PackedKey(-1312605359, 11);
        this.HashConstant029 = new PackedKey(1669119478, 2);
        this.HashConstant163 = new PackedKey(-1901480425, 11);
        this.HashConstant203 = new PackedKey(-1577909601, 12);
        this.HashConstant155 = new PackedKey(742235587, 11);
        this.HashConstant056 = new PackedKey(147885059, 1);
        this.HashConstant138 = new PackedKey(119698799, 11);
        this.HashConstant118 = new PackedKey(-1556493059, 1);
        this.HashConstant112 = new PackedKey(-1845432905, 11);
        this.HashConstant083 = new PackedKey(-1716061590, 12);
        // The only entry whose second argument is 10.
        this.HashConstant108 = new PackedKey(-601692675, 10);
        this.HashConstant006 = new PackedKey(967782716, 11);
        this.HashConstant062 = new PackedKey(1245896674, 11);
        this.HashConstant019 = new PackedKey(452734642, 11);
        this.HashConstant071 = new PackedKey(1487278470, 11);
        this.HashConstant034 = new PackedKey(-357523176, 11);
        this.HashConstant199 = new PackedKey(1791295254, 11);
        this.HashConstant184 = new PackedKey(478863199, 11);
        this.HashConstant154 = new PackedKey(425842605, 11);
        this.HashConstant088 = new PackedKey(-975266243, 11);
        this.HashConstant135 = new PackedKey(542241812, 11);
        this.HashConstant103 = new PackedKey(-417404815, 2);
        this.HashConstant072 = new PackedKey(1578213425, 11);
        this.HashConstant177 = new PackedKey(-2103829510, 11);
        this.HashConstant052 = new PackedKey(-2088259385, 11);
        this.HashConstant003 = new PackedKey(-1733198006, 11);
        this.HashConstant170 = new PackedKey(-95072288, 11);
        this.HashConstant081 = new PackedKey(-1407252336, 11);
        this.HashConstant132 = new PackedKey(1554607600, 2);
        this.HashConstant120 = new PackedKey(1289181344, 11);
        this.HashConstant207 = new PackedKey(1976048280, 12);
        this.HashConstant094 = new PackedKey(-1052643402, 12);
        this.HashConstant106 = new PackedKey(1427743830, 11);
        this.HashConstant143 = new PackedKey(-736986110, 2);
        this.HashConstant187 = new PackedKey(-618656259, 11);
        this.HashConstant064 = new PackedKey(-1035571244, 11);
        this.HashConstant116 = new PackedKey(1284635985, 11);
        this.HashConstant085 = new PackedKey(1193156225, 2);
        this.HashConstant069 = new PackedKey(-570333328, 3);
        this.HashConstant101 = new PackedKey(-1279963553, 11);
        this.HashConstant061 = new PackedKey(-1471570027, 11);
        this.HashConstant091 = new PackedKey(-1655576136, 1);
        this.HashConstant215 = new PackedKey(1018696632, 11);
        this.HashConstant076 = new PackedKey(121167628, 11);
        this.HashConstant188 = new PackedKey(716200325, 11);
        this.HashConstant181 = new PackedKey(1276763794, 11);
        this.HashConstant063 = new PackedKey(971493383, 11);
        this.HashConstant146 = new PackedKey(1001797195, 11);
        this.HashConstant111 = new PackedKey(-454374874, 11);
        this.HashConstant164 = new PackedKey(1094430982, 11);
        this.HashConstant192 = new PackedKey(-1694562013, 2);
        this.HashConstant022 = new PackedKey(1767562432, 11);
        this.HashConstant054 = new PackedKey(38003097, 11);
        this.HashConstant047 = new PackedKey(-1360610986, 11);
        this.HashConstant147 = new PackedKey(-741165402, 11);
        // This entry and the next are the only ones with 0 as the second argument, the lowest
        // value used.
        this.HashConstant149 = new PackedKey(-1878089447, 0);
        this.HashConstant040 = new PackedKey(1085397927, 0);
        this.HashConstant049 = new PackedKey(-1421095458, 3);
        this.HashConstant080 = new PackedKey(-1908333632, 11);
        // C# does not require a readonly field to be assigned, so any new HashConstant field needs
        // its own line in this constructor, or it silently keeps its default value.
        this.HashConstant200 = new PackedKey(-2010158303, 11);
    }
}
