/*
 * Builds one shared table that ties names to integer codes and answers lookups in both directions
 * through the base class's members. A static constructor creates the single instance. Its private
 * constructor registers each pair by calling ftot with a name from StringTable3.evnc and a
 * one-element code array. The public methods convert between uint and int and forward to base
 * lookups: by code they give a name or a name at a position, by name a code or a code at a
 * position, and they also give the lengths of those results. Registration finishes before
 * GetInstance can return the object.
 */
using System;
/// <summary>
/// The class is sealed and its only constructor is private, so no code outside the class can create
/// a second instance beside the one the static constructor builds.
/// </summary>
internal sealed class SymbolCatalog : wlp, IUintCodec
{
    /// <summary>
    /// Holds the single shared instance. It is set once by the static constructor and read only by
    /// GetInstance.
    /// </summary>
    private static SymbolCatalog instance;

    /// <summary>
    /// The runtime runs this once, before the first use of any static member. If the constructor
    /// throws, the type fails to initialize and every later access to it throws as well.
    /// </summary>
    static SymbolCatalog()
    {
        instance = new SymbolCatalog();
    }

    /// <summary>
    /// Each call passes one name, fetched from StringTable3.evnc by a numeric key, together with an
    /// array holding a single code. The calls run in source order, which is not always numeric
    /// order.
    /// </summary>
    private SymbolCatalog()
    {
        // These two calls pass the same key, so one name is registered once with 32 and once with
        // 160. The per-name lookups below return arrays, so their signatures allow a name more
        // than one code.
        ftot(StringTable3.evnc(561387668), new int[] { 32 });
        ftot(StringTable3.evnc(561387668), new int[] { 160 });
        // From here the codes mostly climb by one from 9985, but some slots take a lower value.
        // After 9988 comes 9742 where 9989 would fall, and then the run resumes at 9990.
        ftot(StringTable3.evnc(561264378), new int[] { 9985 });
        ftot(StringTable3.evnc(561264333), new int[] { 9986 });
        ftot(StringTable3.evnc(561264324), new int[] { 9987 });
        ftot(StringTable3.evnc(561264345), new int[] { 9988 });
        ftot(StringTable3.evnc(561264336), new int[] { 9742 });
        ftot(StringTable3.evnc(561264299), new int[] { 9990 });
        ftot(StringTable3.evnc(561264290), new int[] { 9991 });
        ftot(StringTable3.evnc(561264311), new int[] { 9992 });
        ftot(StringTable3.evnc(561264264), new int[] { 9993 });
        // 9755 and 9758 stand where 9994 and 9995 would follow 9993, and the run resumes at 9996.
        ftot(StringTable3.evnc(561264285), new int[] { 9755 });
        ftot(StringTable3.evnc(561264279), new int[] { 9758 });
        ftot(StringTable3.evnc(561264489), new int[] { 9996 });
        ftot(StringTable3.evnc(561264483), new int[] { 9997 });
        ftot(StringTable3.evnc(561264501), new int[] { 9998 });
        ftot(StringTable3.evnc(561264463), new int[] { 9999 });
        ftot(StringTable3.evnc(561264449), new int[] { 10000 });
        ftot(StringTable3.evnc(561264474), new int[] { 10001 });
        ftot(StringTable3.evnc(561264428), new int[] { 10002 });
        ftot(StringTable3.evnc(561264422), new int[] { 10003 });
        ftot(StringTable3.evnc(561264440), new int[] { 10004 });
        ftot(StringTable3.evnc(561264434), new int[] { 10005 });
        ftot(StringTable3.evnc(561264388), new int[] { 10006 });
        ftot(StringTable3.evnc(561264414), new int[] { 10007 });
        ftot(StringTable3.evnc(561264400), new int[] { 10008 });
        ftot(StringTable3.evnc(561264618), new int[] { 10009 });
        ftot(StringTable3.evnc(561264636), new int[] { 10010 });
        ftot(StringTable3.evnc(561264630), new int[] { 10011 });
        ftot(StringTable3.evnc(561264584), new int[] { 10012 });
        ftot(StringTable3.evnc(561264578), new int[] { 10013 });
        ftot(StringTable3.evnc(561264597), new int[] { 10014 });
        ftot(StringTable3.evnc(561264556), new int[] { 10015 });
        ftot(StringTable3.evnc(561264551), new int[] { 10016 });
        ftot(StringTable3.evnc(561264574), new int[] { 10017 });
        ftot(StringTable3.evnc(561264560), new int[] { 10018 });
        ftot(StringTable3.evnc(561264522), new int[] { 10019 });
        ftot(StringTable3.evnc(561264540), new int[] { 10020 });
        ftot(StringTable3.evnc(561264534), new int[] { 10021 });
        ftot(StringTable3.evnc(561264744), new int[] { 10022 });
        ftot(StringTable3.evnc(561264738), new int[] { 10023 });
        // 9733 takes the place of 10024, and the next call continues with 10025.
        ftot(StringTable3.evnc(561264756), new int[] { 9733 });
        ftot(StringTable3.evnc(561264718), new int[] { 10025 });
        ftot(StringTable3.evnc(561264704), new int[] { 10026 });
        ftot(StringTable3.evnc(561264730), new int[] { 10027 });
        ftot(StringTable3.evnc(561264684), new int[] { 10028 });
        ftot(StringTable3.evnc(561264678), new int[] { 10029 });
        ftot(StringTable3.evnc(561264696), new int[] { 10030 });
        ftot(StringTable3.evnc(561264690), new int[] { 10031 });
        ftot(StringTable3.evnc(561264644), new int[] { 10032 });
        ftot(StringTable3.evnc(561264670), new int[] { 10033 });
        ftot(StringTable3.evnc(561264656), new int[] { 10034 });
        ftot(StringTable3.evnc(561264874), new int[] { 10035 });
        ftot(StringTable3.evnc(561264892), new int[] { 10036 });
        ftot(StringTable3.evnc(561264886), new int[] { 10037 });
        ftot(StringTable3.evnc(561264840), new int[] { 10038 });
        ftot(StringTable3.evnc(561264834), new int[] { 10039 });
        ftot(StringTable3.evnc(561264852), new int[] { 10040 });
        ftot(StringTable3.evnc(561264814), new int[] { 10041 });
        ftot(StringTable3.evnc(561264800), new int[] { 10042 });
        ftot(StringTable3.evnc(561264826), new int[] { 10043 });
        ftot(StringTable3.evnc(561264780), new int[] { 10044 });
        ftot(StringTable3.evnc(561264774), new int[] { 10045 });
        ftot(StringTable3.evnc(561264792), new int[] { 10046 });
        ftot(StringTable3.evnc(561264786), new int[] { 10047 });
        ftot(StringTable3.evnc(561264996), new int[] { 10048 });
        ftot(StringTable3.evnc(561265022), new int[] { 10049 });
        ftot(StringTable3.evnc(561265008), new int[] { 10050 });
        ftot(StringTable3.evnc(561264970), new int[] { 10051 });
        ftot(StringTable3.evnc(561264988), new int[] { 10052 });
        ftot(StringTable3.evnc(561264982), new int[] { 10053 });
        ftot(StringTable3.evnc(561264936), new int[] { 10054 });
        ftot(StringTable3.evnc(561264930), new int[] { 10055 });
        ftot(StringTable3.evnc(561264948), new int[] { 10056 });
        ftot(StringTable3.evnc(561264910), new int[] { 10057 });
        ftot(StringTable3.evnc(561264896), new int[] { 10058 });
        ftot(StringTable3.evnc(561264922), new int[] { 10059 });
        // Another group of substitutions follows: 9679 for 10060 and 9632 for 10062, then 9650,
        // 9660 and 9670 for 10067 through 10069, and 9687 for 10071.
        ftot(StringTable3.evnc(561265132), new int[] { 9679 });
        ftot(StringTable3.evnc(561265126), new int[] { 10061 });
        ftot(StringTable3.evnc(561265144), new int[] { 9632 });
        ftot(StringTable3.evnc(561265138), new int[] { 10063 });
        ftot(StringTable3.evnc(561265092), new int[] { 10064 });
        ftot(StringTable3.evnc(561265113), new int[] { 10065 });
        ftot(StringTable3.evnc(561265107), new int[] { 10066 });
        ftot(StringTable3.evnc(561265060), new int[] { 9650 });
        ftot(StringTable3.evnc(561265086), new int[] { 9660 });
        ftot(StringTable3.evnc(561265072), new int[] { 9670 });
        ftot(StringTable3.evnc(561265034), new int[] { 10070 });
        ftot(StringTable3.evnc(561265052), new int[] { 9687 });
        ftot(StringTable3.evnc(561265046), new int[] { 10072 });
        ftot(StringTable3.evnc(561265256), new int[] { 10073 });
        ftot(StringTable3.evnc(561265250), new int[] { 10074 });
        ftot(StringTable3.evnc(561265268), new int[] { 10075 });
        ftot(StringTable3.evnc(561265230), new int[] { 10076 });
        ftot(StringTable3.evnc(561265216), new int[] { 10077 });
        // The ascending run stops at 10078, and 10079 and 10080 are not registered anywhere in
        // this constructor.
        ftot(StringTable3.evnc(561265242), new int[] { 10078 });
        // Registration jumps ahead here. 10088 through 10101 are added first, and 10081 through
        // 10087 come after them.
        ftot(StringTable3.evnc(561372031), new int[] { 10088 });
        ftot(StringTable3.evnc(561372017), new int[] { 10089 });
        ftot(StringTable3.evnc(561371979), new int[] { 10090 });
        ftot(StringTable3.evnc(561371997), new int[] { 10091 });
        ftot(StringTable3.evnc(561371991), new int[] { 10092 });
        ftot(StringTable3.evnc(561371945), new int[] { 10093 });
        ftot(StringTable3.evnc(561371939), new int[] { 10094 });
        ftot(StringTable3.evnc(561371956), new int[] { 10095 });
        ftot(StringTable3.evnc(561371918), new int[] { 10096 });
        ftot(StringTable3.evnc(561371907), new int[] { 10097 });
        ftot(StringTable3.evnc(561371925), new int[] { 10098 });
        ftot(StringTable3.evnc(561372143), new int[] { 10099 });
        ftot(StringTable3.evnc(561372129), new int[] { 10100 });
        ftot(StringTable3.evnc(561372155), new int[] { 10101 });
        ftot(StringTable3.evnc(561265199), new int[] { 10081 });
        ftot(StringTable3.evnc(561265184), new int[] { 10082 });
        ftot(StringTable3.evnc(561265205), new int[] { 10083 });
        ftot(StringTable3.evnc(561265166), new int[] { 10084 });
        ftot(StringTable3.evnc(561265155), new int[] { 10085 });
        ftot(StringTable3.evnc(561265172), new int[] { 10086 });
        ftot(StringTable3.evnc(561265385), new int[] { 10087 });
        // Four lower codes follow, not in ascending order: 9827, 9830, 9829 and 9824. After them
        // come ten consecutive codes from 9312 to 9321.
        ftot(StringTable3.evnc(561265378), new int[] { 9827 });
        ftot(StringTable3.evnc(561265399), new int[] { 9830 });
        ftot(StringTable3.evnc(561265352), new int[] { 9829 });
        ftot(StringTable3.evnc(561265373), new int[] { 9824 });
        ftot(StringTable3.evnc(561265366), new int[] { 9312 });
        ftot(StringTable3.evnc(561265323), new int[] { 9313 });
        ftot(StringTable3.evnc(561265340), new int[] { 9314 });
        ftot(StringTable3.evnc(561265329), new int[] { 9315 });
        ftot(StringTable3.evnc(561265290), new int[] { 9316 });
        ftot(StringTable3.evnc(561265311), new int[] { 9317 });
        ftot(StringTable3.evnc(561265296), new int[] { 9318 });
        ftot(StringTable3.evnc(561265509), new int[] { 9319 });
        ftot(StringTable3.evnc(561265534), new int[] { 9320 });
        ftot(StringTable3.evnc(561265523), new int[] { 9321 });
        // The run resumes at 10102 and climbs without a gap to 10132.
        ftot(StringTable3.evnc(561265476), new int[] { 10102 });
        ftot(StringTable3.evnc(561265497), new int[] { 10103 });
        ftot(StringTable3.evnc(561265490), new int[] { 10104 });
        ftot(StringTable3.evnc(561265447), new int[] { 10105 });
        ftot(StringTable3.evnc(561265464), new int[] { 10106 });
        ftot(StringTable3.evnc(561265421), new int[] { 10107 });
        ftot(StringTable3.evnc(561265414), new int[] { 10108 });
        ftot(StringTable3.evnc(561265435), new int[] { 10109 });
        ftot(StringTable3.evnc(561265644), new int[] { 10110 });
        ftot(StringTable3.evnc(561265633), new int[] { 10111 });
        ftot(StringTable3.evnc(561265658), new int[] { 10112 });
        ftot(StringTable3.evnc(561265615), new int[] { 10113 });
        ftot(StringTable3.evnc(561265600), new int[] { 10114 });
        ftot(StringTable3.evnc(561265621), new int[] { 10115 });
        ftot(StringTable3.evnc(561265582), new int[] { 10116 });
        ftot(StringTable3.evnc(561265571), new int[] { 10117 });
        ftot(StringTable3.evnc(561265588), new int[] { 10118 });
        ftot(StringTable3.evnc(561265545), new int[] { 10119 });
        ftot(StringTable3.evnc(561265538), new int[] { 10120 });
        ftot(StringTable3.evnc(561265559), new int[] { 10121 });
        ftot(StringTable3.evnc(561265768), new int[] { 10122 });
        ftot(StringTable3.evnc(561265789), new int[] { 10123 });
        ftot(StringTable3.evnc(561265782), new int[] { 10124 });
        ftot(StringTable3.evnc(561265739), new int[] { 10125 });
        ftot(StringTable3.evnc(561265756), new int[] { 10126 });
        ftot(StringTable3.evnc(561265745), new int[] { 10127 });
        ftot(StringTable3.evnc(561265706), new int[] { 10128 });
        ftot(StringTable3.evnc(561265727), new int[] { 10129 });
        ftot(StringTable3.evnc(561265712), new int[] { 10130 });
        ftot(StringTable3.evnc(561265669), new int[] { 10131 });
        ftot(StringTable3.evnc(561265694), new int[] { 10132 });
        // 8594, 8596 and 8597 fill the slots for 10133 through 10135.
        ftot(StringTable3.evnc(561265683), new int[] { 8594 });
        ftot(StringTable3.evnc(561265892), new int[] { 8596 });
        ftot(StringTable3.evnc(561265913), new int[] { 8597 });
        // The run picks up again at 10136 and climbs without a gap to 10159.
        ftot(StringTable3.evnc(561265906), new int[] { 10136 });
        ftot(StringTable3.evnc(561265863), new int[] { 10137 });
        ftot(StringTable3.evnc(561265880), new int[] { 10138 });
        ftot(StringTable3.evnc(561265837), new int[] { 10139 });
        ftot(StringTable3.evnc(561265830), new int[] { 10140 });
        ftot(StringTable3.evnc(561265851), new int[] { 10141 });
        ftot(StringTable3.evnc(561265804), new int[] { 10142 });
        ftot(StringTable3.evnc(561265793), new int[] { 10143 });
        ftot(StringTable3.evnc(561265818), new int[] { 10144 });
        ftot(StringTable3.evnc(561266031), new int[] { 10145 });
        ftot(StringTable3.evnc(561266016), new int[] { 10146 });
        ftot(StringTable3.evnc(561266037), new int[] { 10147 });
        ftot(StringTable3.evnc(561265998), new int[] { 10148 });
        ftot(StringTable3.evnc(561265987), new int[] { 10149 });
        ftot(StringTable3.evnc(561266004), new int[] { 10150 });
        ftot(StringTable3.evnc(561265961), new int[] { 10151 });
        ftot(StringTable3.evnc(561265954), new int[] { 10152 });
        ftot(StringTable3.evnc(561265975), new int[] { 10153 });
        ftot(StringTable3.evnc(561265928), new int[] { 10154 });
        ftot(StringTable3.evnc(561265949), new int[] { 10155 });
        ftot(StringTable3.evnc(561265942), new int[] { 10156 });
        ftot(StringTable3.evnc(561266155), new int[] { 10157 });
        ftot(StringTable3.evnc(561266172), new int[] { 10158 });
        ftot(StringTable3.evnc(561266161), new int[] { 10159 });
        // 10160 is skipped. The run continues from 10161 and ends at 10174, the last pair
        // registered, so every registered code lies between 32 and 10174.
        ftot(StringTable3.evnc(561266122), new int[] { 10161 });
        ftot(StringTable3.evnc(561266143), new int[] { 10162 });
        ftot(StringTable3.evnc(561266128), new int[] { 10163 });
        ftot(StringTable3.evnc(561266085), new int[] { 10164 });
        ftot(StringTable3.evnc(561266110), new int[] { 10165 });
        ftot(StringTable3.evnc(561266099), new int[] { 10166 });
        ftot(StringTable3.evnc(561266052), new int[] { 10167 });
        ftot(StringTable3.evnc(561266073), new int[] { 10168 });
        ftot(StringTable3.evnc(561266066), new int[] { 10169 });
        ftot(StringTable3.evnc(561266279), new int[] { 10170 });
        ftot(StringTable3.evnc(561266296), new int[] { 10171 });
        ftot(StringTable3.evnc(561266253), new int[] { 10172 });
        ftot(StringTable3.evnc(561266246), new int[] { 10173 });
        ftot(StringTable3.evnc(561266267), new int[] { 10174 });
    }

    /// <summary>
    /// The runtime completes the static constructor before this method first runs, so the field is
    /// already set even when several threads make their first call at the same time.
    /// </summary>
    public static SymbolCatalog GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Casts the code to int and returns the length of the name array the base lookup gives for it.
    /// In the default unchecked context a code above int.MaxValue wraps to a negative int, for
    /// example 4294967295 becomes -1, and no registered code is negative.
    /// </summary>
    public int GetNameCount(uint code)
    {
        return base.__n4921c7e48edbdb2d3c992eb1((int)code).Length;
    }

    /// <summary>
    /// Reads the same per-code result that GetNameCount measures, so valid positions run from 0 to
    /// GetNameCount(code) − 1. The uint-to-int cast behaves as it does in GetNameCount.
    /// </summary>
    public String Encode(uint code, int index)
    {
        return base.__n4921c7e48edbdb2d3c992eb1((int)code)[index];
    }

    /// <summary>
    /// This form takes no position and forwards to a different base member. When a code has several
    /// names, that member decides which one comes back, not this class.
    /// </summary>
    public String Encode(uint code)
    {
        return base.__n5ff9c6ac98b2819c9798f9bc((int)code);
    }

    /// <summary>
    /// This is the inverse of the indexed Encode. It looks up the name, takes the entry at the
    /// given position and casts it from int to uint. Valid positions run from 0 to
    /// GetDigitCount(name) − 1.
    /// </summary>
    public uint Decode(String name, int index)
    {
        return (uint)base.__n30a7afae52763eb7cc2a81eb(name)[index];
    }

    /// <summary>
    /// Returns the length of the per-name result that Decode(name, index) indexes into. That length
    /// is the exclusive upper bound for its index.
    /// </summary>
    public int GetDigitCount(String name)
    {
        return base.__n30a7afae52763eb7cc2a81eb(name).Length;
    }

    /// <summary>
    /// This form takes no position and forwards to a separate base member, then casts its int
    /// result to uint. Every registered code, from 32 to 10174, is non-negative, so it comes back
    /// with the same value, for example 9985 gives 9985u.
    /// </summary>
    public uint Decode(String name)
    {
        return (uint)base.__nb978d87ac87dec0bbd736814(name);
    }

}
