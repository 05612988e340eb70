/// <summary>
/// Serves a fixed, lazily built table of 308 named code ranges and turns any one of them into a
/// TextSpan. The table is a flat object array of four-slot records: an ordinal, a name string, a
/// first code and a last code. GetBlock does no search: it multiplies the integer value of its
/// GlyphClass argument by 4 and reads the name, first and last slots, so that value must equal the
/// record's position. All state is one static array, shared by every caller.
/// </summary>
internal struct UnicodeBlocks
{
    /// <summary>
    /// Cached table, null until the first GetBlockTable call and then kept, since nothing in this
    /// type clears it. It holds 1232 elements: 308 records of four slots.
    /// </summary>
    private static object[] blockTable;
    /// <summary>
    /// Returns the live array, not a copy, so a write into it changes what every later GetBlock
    /// call sees.
    /// </summary>
    public static object[] GetBlockTable()
    {
        // The null test is the only check: the first call finds the field unset and builds the
        // array, and later calls find it set and go straight to the return.
        if (blockTable == null)
        {
            // Record k sits at slots 4k to 4k + 3, and its ordinal equals k for every record from
            // 0 to 307. First codes ascend from record to record. Most records start one above the
            // previous last code, as 127 is followed by 128, but some leave gaps. Record 19 ends
            // at 2159 and record 20 starts at 2208, so codes 2160 to 2207 fall in no record.
            // Records from 163 on start above 65535, beyond what one char holds. The codes are
            // boxed ints, so reading one needs an unboxing cast to int; casting straight to long
            // throws InvalidCastException.
            blockTable = new
                object[]
                {   0,  StringDecoder2.GetString(1580906549),      0,     127,   1,  StringDecoder2.GetString(1580906695),    128,     255,   2,  StringDecoder2.GetString(1580906734),    256,     383,   3,  StringDecoder2.GetString(1580906743),    384,     591,   4,  StringDecoder2.GetString(1580906652),    592,     687,
                    5,  StringDecoder2.GetString(1580906667),    688,     767,   6,  StringDecoder2.GetString(1580907336),    768,     879,   7,  StringDecoder2.GetString(1580907370),    880,    1023,   8,  StringDecoder2.GetString(1580907379),   1024,    1279,   9,  StringDecoder2.GetString(1580907264),   1280,    1327,
                   10,  StringDecoder2.GetString(1580645963),   1328,    1423,  11,  StringDecoder2.GetString(1580644991),   1424,    1535,  12,  StringDecoder2.GetString(1580646333),   1536,    1791,  13,  StringDecoder2.GetString(1580630193),   1792,    1871,  14,  StringDecoder2.GetString(1580907306),   1872,    1919,
                   15,  StringDecoder2.GetString(1580907314),   1920,    1983,  16,  StringDecoder2.GetString(1580907457),   1984,    2047,  17,  StringDecoder2.GetString(1580907483),   2048,    2111,  18,  StringDecoder2.GetString(1580907499),   2112,    2143,  19,  StringDecoder2.GetString(1580907513),   2144,    2159,
                   20,  StringDecoder2.GetString(1580907393),   2208,    2303,  21,  StringDecoder2.GetString(1580907433),   2304,    2431,  22,  StringDecoder2.GetString(1580661585),   2432,    2559,  23,  StringDecoder2.GetString(1580907448),   2560,    2687,  24,  StringDecoder2.GetString(1580645307),   2688,    2815,
                   25,  StringDecoder2.GetString(1580631654),   2816,    2943,  26,  StringDecoder2.GetString(1580630792),   2944,    3071,  27,  StringDecoder2.GetString(1580630818),   3072,    3199,  28,  StringDecoder2.GetString(1580631351),   3200,    3327,  29,  StringDecoder2.GetString(1580631811),   3328,    3455,
                   30,  StringDecoder2.GetString(1580652556),   3456,    3583,  31,  StringDecoder2.GetString(1580630984),   3584,    3711,  32,  StringDecoder2.GetString(1580649147),   3712,    3839,  33,  StringDecoder2.GetString(1580630996),   3840,    4095,  34,  StringDecoder2.GetString(1580639449),   4096,    4255,
                   35,  StringDecoder2.GetString(1580645324),   4256,    4351,  36,  StringDecoder2.GetString(1580907081),   4352,    4607,  37,  StringDecoder2.GetString(1580907099),   4608,    4991,  38,  StringDecoder2.GetString(1580907112),   4992,    5023,  39,  StringDecoder2.GetString(1580644803),   5024,    5119,
                   40,  StringDecoder2.GetString(1580907122),   5120,    5759,  41,  StringDecoder2.GetString(1580907046),   5760,    5791,  42,  StringDecoder2.GetString(1580907066),   5792,    5887,  43,  StringDecoder2.GetString(1580630852),   5888,    5919,  44,  StringDecoder2.GetString(1580907214),   5920,    5951,
                   45,  StringDecoder2.GetString(1580907228),   5952,    5983,  46,  StringDecoder2.GetString(1580907216),   5984,    6015,  47,  StringDecoder2.GetString(1580463097),   6016,    6143,  48,  StringDecoder2.GetString(1580631950),   6144,    6319,  49,  StringDecoder2.GetString(1580907233),   6320,    6399,
                   50,  StringDecoder2.GetString(1580907180),   6400,    6479,  51,  StringDecoder2.GetString(1580907168),   6480,    6527,  52,  StringDecoder2.GetString(1580907191),   6528,    6623,  53,  StringDecoder2.GetString(1580893505),   6624,    6655,  54,  StringDecoder2.GetString(1580661268),   6656,    6687,
                   55,  StringDecoder2.GetString(1580893549),   6688,    6831,  56,  StringDecoder2.GetString(1580893538),   6832,    6911,  57,  StringDecoder2.GetString(1580660743),   6912,    7039,  58,  StringDecoder2.GetString(1580630244),   7040,    7103,  59,  StringDecoder2.GetString(1580893463),   7104,    7167,
                   60,  StringDecoder2.GetString(1580893483),   7168,    7247,  61,  StringDecoder2.GetString(1580893502),   7248,    7295,  62,  StringDecoder2.GetString(1580893647),   7296,    7311,  63,  StringDecoder2.GetString(1580893649),   7312,    7359,  64,  StringDecoder2.GetString(1580893689),   7360,    7375,
                   65,  StringDecoder2.GetString(1580893570),   7376,    7423,  66,  StringDecoder2.GetString(1580893611),   7424,    7551,  67,  StringDecoder2.GetString(1580893261),   7552,    7615,  68,  StringDecoder2.GetString(1580893288),   7616,    7679,  69,  StringDecoder2.GetString(1580893215),   7680,    7935,
                   70,  StringDecoder2.GetString(1580893247),   7936,    8191,  71,  StringDecoder2.GetString(1580893386),   8192,    8303,  72,  StringDecoder2.GetString(1580893420),   8304,    8351,  73,  StringDecoder2.GetString(1580893326),   8352,    8399,  74,  StringDecoder2.GetString(1580893335),   8400,    8447,
                   75,  StringDecoder2.GetString(1580894021),   8448,    8527,  76,  StringDecoder2.GetString(1580894060),   8528,    8591,  77,  StringDecoder2.GetString(1580894073),   8592,    8703,  78,  StringDecoder2.GetString(1580893964),   8704,    8959,  79,  StringDecoder2.GetString(1580893971),   8960,    9215,
                   80,  StringDecoder2.GetString(1580894001),   9216,    9279,  81,  StringDecoder2.GetString(1580894174),   9280,    9311,  82,  StringDecoder2.GetString(1580894202),   9312,    9471,  83,  StringDecoder2.GetString(1580894105),   9472,    9599,  84,  StringDecoder2.GetString(1580894123),   9600,    9631,
                   85,  StringDecoder2.GetString(1580894134),   9632,    9727,  86,  StringDecoder2.GetString(1580893791),   9728,    9983,  87,  StringDecoder2.GetString(1580498309),   9984,   10175,  88,  StringDecoder2.GetString(1580893795),  10176,   10223,  89,  StringDecoder2.GetString(1580893716),  10224,   10239,
                   90,  StringDecoder2.GetString(1580893752),  10240,   10495,  91,  StringDecoder2.GetString(1580893889),  10496,   10623,  92,  StringDecoder2.GetString(1580893925),  10624,   10751,  93,  StringDecoder2.GetString(1580893854),  10752,   11007,  94,  StringDecoder2.GetString(1580893872),  11008,   11263,
                   95,  StringDecoder2.GetString(1580892521),  11264,   11359,  96,  StringDecoder2.GetString(1580892536),  11360,   11391,  97,  StringDecoder2.GetString(1580648296),  11392,   11519,  98,  StringDecoder2.GetString(1580892417),  11520,   11567,  99,  StringDecoder2.GetString(1580892459),  11568,   11647,
                  100,  StringDecoder2.GetString(1580892472),  11648,   11743, 101,  StringDecoder2.GetString(1580892608),  11744,   11775, 102,  StringDecoder2.GetString(1580892650),  11776,   11903, 103,  StringDecoder2.GetString(1580892555),  11904,   12031, 104,  StringDecoder2.GetString(1580892585),  12032,   12255,
                  105,  StringDecoder2.GetString(1580892599),  12272,   12287, 106,  StringDecoder2.GetString(1580892270),  12288,   12351, 107,  StringDecoder2.GetString(1580892168),  12352,   12447, 108,  StringDecoder2.GetString(1580892185),  12448,   12543, 109,  StringDecoder2.GetString(1580892206),  12544,   12591,
                  110,  StringDecoder2.GetString(1580892223),  12592,   12687, 111,  StringDecoder2.GetString(1580892383),  12688,   12703, 112,  StringDecoder2.GetString(1580892370),  12704,   12735, 113,  StringDecoder2.GetString(1580892410),  12736,   12783, 114,  StringDecoder2.GetString(1580892292),  12784,   12799,
                  115,  StringDecoder2.GetString(1580892321),  12800,   13055, 116,  StringDecoder2.GetString(1580893023),  13056,   13311, 117,  StringDecoder2.GetString(1580893031),  13312,   19903, 118,  StringDecoder2.GetString(1580892958),  19904,   19967, 119,  StringDecoder2.GetString(1580892988),  19968,   40959,
                  120,  StringDecoder2.GetString(1580893123),  40960,   42127, 121,  StringDecoder2.GetString(1580893164),  42128,   42191, 122,  StringDecoder2.GetString(1580893182),  42192,   42239, 123,  StringDecoder2.GetString(1580607239),  42240,   42559, 124,  StringDecoder2.GetString(1580893171),  42560,   42655,
                  125,  StringDecoder2.GetString(1580893077),  42656,   42751, 126,  StringDecoder2.GetString(1580893097),  42752,   42783, 127,  StringDecoder2.GetString(1580892749),  42784,   43007, 128,  StringDecoder2.GetString(1580892762),  43008,   43055, 129,  StringDecoder2.GetString(1580892775),  43056,   43071,
                  130,  StringDecoder2.GetString(1580892679),  43072,   43135, 131,  StringDecoder2.GetString(1580892692),  43136,   43231, 132,  StringDecoder2.GetString(1580892711),  43232,   43263, 133,  StringDecoder2.GetString(1580892873),  43264,   43311, 134,  StringDecoder2.GetString(1580892894),  43312,   43359,
                  135,  StringDecoder2.GetString(1580892909),  43360,   43391, 136,  StringDecoder2.GetString(1580631343),  43392,   43487, 137,  StringDecoder2.GetString(1580892912),  43488,   43519, 138,  StringDecoder2.GetString(1580892827),  43520,   43615, 139,  StringDecoder2.GetString(1580892844),  43616,   43647,
                  140,  StringDecoder2.GetString(1580892855),  43648,   43743, 141,  StringDecoder2.GetString(1580895556),  43744,   43775, 142,  StringDecoder2.GetString(1580895594),  43776,   43823, 143,  StringDecoder2.GetString(1580895500),  43824,   43887, 144,  StringDecoder2.GetString(1580895509),  43888,   43967,
                  145,  StringDecoder2.GetString(1580895551),  43968,   44031, 146,  StringDecoder2.GetString(1580895688),  44032,   55215, 147,  StringDecoder2.GetString(1580895697),  55216,   55295, 148,  StringDecoder2.GetString(1580895732),  55296,   56191, 149,  StringDecoder2.GetString(1580895618),  56192,   56319,
                  150,  StringDecoder2.GetString(1580895676),  56320,   57343, 151,  StringDecoder2.GetString(1580895307),  57344,   63743, 152,  StringDecoder2.GetString(1580895312),  63744,   64255, 153,  StringDecoder2.GetString(1580895245),  64256,   64335, 154,  StringDecoder2.GetString(1580895273),  64336,   65023,
                  155,  StringDecoder2.GetString(1580895435),  65024,   65039, 156,  StringDecoder2.GetString(1580895469),  65040,   65055, 157,  StringDecoder2.GetString(1580895480),  65056,   65071, 158,  StringDecoder2.GetString(1580895389),  65072,   65103, 159,  StringDecoder2.GetString(1580895395),  65104,   65135,
                  160,  StringDecoder2.GetString(1580896069),  65136,   65279, 161,  StringDecoder2.GetString(1580896103),  65280,   65519, 162,  StringDecoder2.GetString(1580896003),  65520,   65535, 163,  StringDecoder2.GetString(1580896016),  65536,   65663, 164,  StringDecoder2.GetString(1580896059),  65664,   65791,
                  165,  StringDecoder2.GetString(1580896194),  65792,   65855, 166,  StringDecoder2.GetString(1580896233),  65856,   65935, 167,  StringDecoder2.GetString(1580896141),  65936,   65999, 168,  StringDecoder2.GetString(1580896155),  66000,   66047, 169,  StringDecoder2.GetString(1580896167),  66176,   66207,
                  170,  StringDecoder2.GetString(1580896186),  66208,   66271, 171,  StringDecoder2.GetString(1580895817),  66272,   66303, 172,  StringDecoder2.GetString(1580895826),  66304,   66351, 173,  StringDecoder2.GetString(1580649898),  66352,   66383, 174,  StringDecoder2.GetString(1580895869),  66384,   66431,
                  175,  StringDecoder2.GetString(1580606678),  66432,   66463, 176,  StringDecoder2.GetString(1580895756),  66464,   66527, 177,  StringDecoder2.GetString(1580895774),  66560,   66639, 178,  StringDecoder2.GetString(1580895788),  66640,   66687, 179,  StringDecoder2.GetString(1580895778),  66688,   66735,
                  180,  StringDecoder2.GetString(1580653983),  66736,   66815, 181,  StringDecoder2.GetString(1580895792),  66816,   66863, 182,  StringDecoder2.GetString(1580895942),  66864,   66927, 183,  StringDecoder2.GetString(1580895977),  67072,   67455, 184,  StringDecoder2.GetString(1580895998),  67584,   67647,
                  185,  StringDecoder2.GetString(1580895878),  67648,   67679, 186,  StringDecoder2.GetString(1580895919),  67680,   67711, 187,  StringDecoder2.GetString(1580895935),  67712,   67759, 188,  StringDecoder2.GetString(1580894543),  67808,   67839, 189,  StringDecoder2.GetString(1580654441),  67840,   67871,
                  190,  StringDecoder2.GetString(1580894530),  67872,   67903, 191,  StringDecoder2.GetString(1580894545),  67968,   67999, 192,  StringDecoder2.GetString(1580894586),  68000,   68095, 193,  StringDecoder2.GetString(1580894467),  68096,   68191, 194,  StringDecoder2.GetString(1580894482),  68192,   68223,
                  195,  StringDecoder2.GetString(1580894522),  68224,   68255, 196,  StringDecoder2.GetString(1580894658),  68288,   68351, 197,  StringDecoder2.GetString(1580661174),  68352,   68415, 198,  StringDecoder2.GetString(1580894701),  68416,   68447, 199,  StringDecoder2.GetString(1580894704),  68448,   68479,
                  200,  StringDecoder2.GetString(1580894612),  68480,   68527, 201,  StringDecoder2.GetString(1580894626),  68608,   68687, 202,  StringDecoder2.GetString(1580894285),  68736,   68863, 203,  StringDecoder2.GetString(1580894297),  68864,   68927, 204,  StringDecoder2.GetString(1580894311),  69216,   69247,
                  205,  StringDecoder2.GetString(1580894216),  69248,   69311, 206,  StringDecoder2.GetString(1580894239),  69376,   69423, 207,  StringDecoder2.GetString(1580652792),  69424,   69487, 208,  StringDecoder2.GetString(1580894249),  69552,   69599, 209,  StringDecoder2.GetString(1580894264),  69600,   69631,
                  210,  StringDecoder2.GetString(1580894414),  69632,   69759, 211,  StringDecoder2.GetString(1580894429),  69760,   69839, 212,  StringDecoder2.GetString(1580894416),  69840,   69887, 213,  StringDecoder2.GetString(1580894461),  69888,   69967, 214,  StringDecoder2.GetString(1580894448),  69968,   70015,
                  215,  StringDecoder2.GetString(1580894337),  70016,   70111, 216,  StringDecoder2.GetString(1580894359),  70112,   70143, 217,  StringDecoder2.GetString(1580894389),  70144,   70223, 218,  StringDecoder2.GetString(1580895048),  70272,   70319, 219,  StringDecoder2.GetString(1580895070),  70320,   70399,
                  220,  StringDecoder2.GetString(1580895086),  70400,   70527, 221,  StringDecoder2.GetString(1580895100),  70656,   70783, 222,  StringDecoder2.GetString(1580895089),  70784,   70879, 223,  StringDecoder2.GetString(1580894983),  71040,   71167, 224,  StringDecoder2.GetString(1580894997),  71168,   71263,
                  225,  StringDecoder2.GetString(1580895022),  71264,   71295, 226,  StringDecoder2.GetString(1580895027),  71296,   71375, 227,  StringDecoder2.GetString(1580895175),  71424,   71487, 228,  StringDecoder2.GetString(1580895192),  71680,   71759, 229,  StringDecoder2.GetString(1580895212),  71840,   71935,
                  230,  StringDecoder2.GetString(1580895230),  71936,   72031, 231,  StringDecoder2.GetString(1580895112),  72096,   72191, 232,  StringDecoder2.GetString(1580895130),  72192,   72271, 233,  StringDecoder2.GetString(1580895139),  72272,   72367, 234,  StringDecoder2.GetString(1580895153),  72384,   72447,
                  235,  StringDecoder2.GetString(1580894787),  72704,   72815, 236,  StringDecoder2.GetString(1580894803),  72816,   72895, 237,  StringDecoder2.GetString(1580894817),  72960,   73055, 238,  StringDecoder2.GetString(1580894733),  73056,   73135, 239,  StringDecoder2.GetString(1580652351),  73440,   73471,
                  240,  StringDecoder2.GetString(1580894745),  73648,   73663, 241,  StringDecoder2.GetString(1580894759),  73664,   73727, 242,  StringDecoder2.GetString(1580894924),  73728,   74751, 243,  StringDecoder2.GetString(1580894940),  74752,   74879, 244,  StringDecoder2.GetString(1580894964),  74880,   75087,
                  245,  StringDecoder2.GetString(1580894869),  77824,   78895, 246,  StringDecoder2.GetString(1580894910),  78896,   78911, 247,  StringDecoder2.GetString(1580897616),  82944,   83583, 248,  StringDecoder2.GetString(1580897652),  92160,   92735, 249,  StringDecoder2.GetString(1580897565),  92736,   92783,
                  250,  StringDecoder2.GetString(1580897559),  92880,   92927, 251,  StringDecoder2.GetString(1580897575),  92928,   93071, 252,  StringDecoder2.GetString(1580897584),  93760,   93855, 253,  StringDecoder2.GetString(1580897730),  93952,   94111, 254,  StringDecoder2.GetString(1580897751),  94176,   94207,
                  255,  StringDecoder2.GetString(1580897673),  94208,  100351, 256,  StringDecoder2.GetString(1580897692), 100352,  101119, 257,  StringDecoder2.GetString(1580897700), 101120,  101631, 258,  StringDecoder2.GetString(1580897358), 101632,  101775, 259,  StringDecoder2.GetString(1580897366), 110592,  110847,
                  260,  StringDecoder2.GetString(1580897404), 110848,  110895, 261,  StringDecoder2.GetString(1580897290), 110896,  110959, 262,  StringDecoder2.GetString(1580897327), 110960,  111359, 263,  StringDecoder2.GetString(1580897315), 113664,  113823, 264,  StringDecoder2.GetString(1580897328), 113824,  113839,
                  265,  StringDecoder2.GetString(1580897488), 118784,  119039, 266,  StringDecoder2.GetString(1580897520), 119040,  119295, 267,  StringDecoder2.GetString(1580897438), 119296,  119375, 268,  StringDecoder2.GetString(1580897461), 119520,  119551, 269,  StringDecoder2.GetString(1580898112), 119552,  119647,
                  270,  StringDecoder2.GetString(1580898148), 119648,  119679, 271,  StringDecoder2.GetString(1580898056), 119808,  120831, 272,  StringDecoder2.GetString(1580898080), 120832,  121519, 273,  StringDecoder2.GetString(1580898251), 122880,  122927, 274,  StringDecoder2.GetString(1580898287), 123136,  123215,
                  275,  StringDecoder2.GetString(1580898290), 123584,  123647, 276,  StringDecoder2.GetString(1580898177), 124928,  125151, 277,  StringDecoder2.GetString(1580898221), 125184,  125279, 278,  StringDecoder2.GetString(1580898209), 126064,  126143, 279,  StringDecoder2.GetString(1580897867), 126208,  126287,
                  280,  StringDecoder2.GetString(1580897903), 126464,  126719, 281,  StringDecoder2.GetString(1580897794), 126976,  127023, 282,  StringDecoder2.GetString(1580897838), 127024,  127135, 283,  StringDecoder2.GetString(1580897851), 127136,  127231, 284,  StringDecoder2.GetString(1580897991), 127232,  127487,
                  285,  StringDecoder2.GetString(1580898044), 127488,  127743, 286,  StringDecoder2.GetString(1580897946), 127744,  128511, 287,  StringDecoder2.GetString(1580896590), 128512,  128591, 288,  StringDecoder2.GetString(1580896606), 128592,  128639, 289,  StringDecoder2.GetString(1580896608), 128640,  128767,
                  290,  StringDecoder2.GetString(1580896512), 128768,  128895, 291,  StringDecoder2.GetString(1580896555), 128896,  129023, 292,  StringDecoder2.GetString(1580896715), 129024,  129279, 293,  StringDecoder2.GetString(1580896751), 129280,  129535, 294,  StringDecoder2.GetString(1580896640), 129536,  129647,
                  295,  StringDecoder2.GetString(1580896684), 129648,  129791, 296,  StringDecoder2.GetString(1580896327), 129792,  130047, 297,  StringDecoder2.GetString(1580896352), 131072,  173791, 298,  StringDecoder2.GetString(1580896283), 173824,  177983, 299,  StringDecoder2.GetString(1580896306), 177984,  178207,
                  300,  StringDecoder2.GetString(1580896485), 178208,  183983, 301,  StringDecoder2.GetString(1580896412), 183984,  191471, 302,  StringDecoder2.GetString(1580896439), 194560,  195103, 303,  StringDecoder2.GetString(1580897125), 196608,  201551, 304,  StringDecoder2.GetString(1580897052), 917504,  917631,
                  305,  StringDecoder2.GetString(1580897041), 917760,  917999, 306,  StringDecoder2.GetString(1580897228), 983040, 1048575, 307,  StringDecoder2.GetString(1580897253), 1048576, 1114111
                };
        }

        // After the first call, this return and the null check above are the only work done.
        return
            blockTable;
    }

    /// <summary>
    /// Builds a span for the record whose position equals the integer value of glyphClass. For
    /// value 2 it reads slots 9, 10 and 11, giving the name at slot 9, first code 256 and last code
    /// 383. For value 307 it reads slots 1229 to 1231, giving 1048576 and 1114111. A value below 0
    /// or above 307 indexes outside the array and throws IndexOutOfRangeException. The ordinal at
    /// slot 4k is never read; glyphClass itself is passed on as the first argument.
    /// </summary>
    public static TextSpan GetBlock(
        GlyphClass glyphClass)
    {
        // GetBlockTable is called three times here, but each call after the first only returns the
        // cached field. The string cast works on the name slot because it holds a string, and the
        // two int casts unbox the boxed code slots.
        return new
            TextSpan(
                glyphClass,
                (string)
                    GetBlockTable()[(
                                int)
                            glyphClass *
                            4 + 1],
                (int)
                    GetBlockTable()[(
                                int)
                            glyphClass *
                            4 + 2],
                (int)
                GetBlockTable()[(int)
                                glyphClass *
                                4 +
                            3]);
    }
}
