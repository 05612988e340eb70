/// <summary>
/// Builds a single shared lookup table that pairs strings fetched from StringTable2.ezih with
/// one-element integer code arrays. It then answers lookups in both directions through the
/// INameTable members. The static constructor creates the only instance, whose private constructor
/// makes every czjj registration call once, and GetInstance hands that instance out. Code-keyed
/// lookups cast the uint to int and pass it to inherited helpers. Name-keyed lookups pass the
/// string to other inherited helpers and cast their int results back to uint. Callers can ask how
/// many entries a code or name has, then read each entry by index.
/// </summary>
internal sealed class SymbolTable2 : SymbolTableBase, INameTable
{
    /// <summary>
    /// Holds the single instance. Only the static constructor assigns it, and GetInstance reads it.
    /// </summary>
    private static SymbolTable2 instance;
    /// <summary>
    /// The runtime runs a static constructor once per type, before the first static member access.
    /// Every caller of GetInstance therefore sees the table after all registrations below have run,
    /// and the registration sequence is never repeated.
    /// </summary>
    static SymbolTable2()
    {
        instance = new SymbolTable2();
    }
    /// <summary>
    /// Private, so the instance built by the static constructor is the only one this class creates.
    /// Each statement below passes czjj a string fetched by its numeric key from StringTable2.ezih
    /// and a new one-element int array. No array is shared between calls, and the order of the
    /// calls is the order of registration.
    /// </summary>
    private SymbolTable2()
    {
        // This key and the next line's key are identical, so one string is registered twice with
        // different codes (32, then 160). How a repeated name is combined is up to czjj, and
        // name-keyed lookups such as GetLength(string) reflect whatever it keeps.
        czjj(StringTable2.ezih(936642579), new int[] { 32 });
        czjj(StringTable2.ezih(936642579), new int[] { 160 });
        // From here the codes mostly rise by one per call, starting at 9985, but some calls break
        // the run with a lower value. The next calls pass 9986, 9987 and 9988, then 9742 where
        // 9989 would fall.
        czjj(StringTable2.ezih(936782193), new int[] { 9985 });
        czjj(StringTable2.ezih(936782088), new int[] { 9986 });
        czjj(StringTable2.ezih(936782087), new int[] { 9987 });
        czjj(StringTable2.ezih(936782108), new int[] { 9988 });
        czjj(StringTable2.ezih(936782123), new int[] { 9742 });
        czjj(StringTable2.ezih(936782114), new int[] { 9990 });
        czjj(StringTable2.ezih(936782137), new int[] { 9991 });
        czjj(StringTable2.ezih(936782134), new int[] { 9992 });
        czjj(StringTable2.ezih(936782531), new int[] { 9993 });
        czjj(StringTable2.ezih(936782552), new int[] { 9755 });
        czjj(StringTable2.ezih(936782550), new int[] { 9758 });
        czjj(StringTable2.ezih(936782572), new int[] { 9996 });
        czjj(StringTable2.ezih(936782586), new int[] { 9997 });
        czjj(StringTable2.ezih(936782576), new int[] { 9998 });
        czjj(StringTable2.ezih(936782478), new int[] { 9999 });
        czjj(StringTable2.ezih(936782468), new int[] { 10000 });
        czjj(StringTable2.ezih(936782481), new int[] { 10001 });
        czjj(StringTable2.ezih(936782511), new int[] { 10002 });
        czjj(StringTable2.ezih(936782501), new int[] { 10003 });
        czjj(StringTable2.ezih(936782515), new int[] { 10004 });
        czjj(StringTable2.ezih(936782409), new int[] { 10005 });
        czjj(StringTable2.ezih(936782407), new int[] { 10006 });
        czjj(StringTable2.ezih(936782429), new int[] { 10007 });
        czjj(StringTable2.ezih(936782443), new int[] { 10008 });
        czjj(StringTable2.ezih(936782433), new int[] { 10009 });
        czjj(StringTable2.ezih(936782463), new int[] { 10010 });
        czjj(StringTable2.ezih(936782453), new int[] { 10011 });
        czjj(StringTable2.ezih(936782339), new int[] { 10012 });
        czjj(StringTable2.ezih(936782361), new int[] { 10013 });
        czjj(StringTable2.ezih(936782352), new int[] { 10014 });
        czjj(StringTable2.ezih(936782383), new int[] { 10015 });
        czjj(StringTable2.ezih(936782374), new int[] { 10016 });
        czjj(StringTable2.ezih(936782397), new int[] { 10017 });
        czjj(StringTable2.ezih(936782795), new int[] { 10018 });
        czjj(StringTable2.ezih(936782785), new int[] { 10019 });
        czjj(StringTable2.ezih(936782815), new int[] { 10020 });
        czjj(StringTable2.ezih(936782805), new int[] { 10021 });
        czjj(StringTable2.ezih(936782819), new int[] { 10022 });
        czjj(StringTable2.ezih(936782841), new int[] { 10023 });
        // 9733 takes the slot that 10024 would fill in the rising run; the run resumes at 10025 on
        // the next call.
        czjj(StringTable2.ezih(936782839), new int[] { 9733 });
        czjj(StringTable2.ezih(936782733), new int[] { 10025 });
        czjj(StringTable2.ezih(936782747), new int[] { 10026 });
        czjj(StringTable2.ezih(936782737), new int[] { 10027 });
        czjj(StringTable2.ezih(936782767), new int[] { 10028 });
        czjj(StringTable2.ezih(936782757), new int[] { 10029 });
        czjj(StringTable2.ezih(936782771), new int[] { 10030 });
        czjj(StringTable2.ezih(936782665), new int[] { 10031 });
        czjj(StringTable2.ezih(936782663), new int[] { 10032 });
        czjj(StringTable2.ezih(936782685), new int[] { 10033 });
        czjj(StringTable2.ezih(936782699), new int[] { 10034 });
        czjj(StringTable2.ezih(936782689), new int[] { 10035 });
        czjj(StringTable2.ezih(936782719), new int[] { 10036 });
        czjj(StringTable2.ezih(936782709), new int[] { 10037 });
        czjj(StringTable2.ezih(936782595), new int[] { 10038 });
        czjj(StringTable2.ezih(936782617), new int[] { 10039 });
        czjj(StringTable2.ezih(936782615), new int[] { 10040 });
        czjj(StringTable2.ezih(936782637), new int[] { 10041 });
        czjj(StringTable2.ezih(936782651), new int[] { 10042 });
        czjj(StringTable2.ezih(936782641), new int[] { 10043 });
        czjj(StringTable2.ezih(936783055), new int[] { 10044 });
        czjj(StringTable2.ezih(936783045), new int[] { 10045 });
        czjj(StringTable2.ezih(936783059), new int[] { 10046 });
        czjj(StringTable2.ezih(936783081), new int[] { 10047 });
        czjj(StringTable2.ezih(936783079), new int[] { 10048 });
        czjj(StringTable2.ezih(936783101), new int[] { 10049 });
        czjj(StringTable2.ezih(936782987), new int[] { 10050 });
        czjj(StringTable2.ezih(936782977), new int[] { 10051 });
        czjj(StringTable2.ezih(936783007), new int[] { 10052 });
        czjj(StringTable2.ezih(936782997), new int[] { 10053 });
        czjj(StringTable2.ezih(936783011), new int[] { 10054 });
        czjj(StringTable2.ezih(936783033), new int[] { 10055 });
        czjj(StringTable2.ezih(936783031), new int[] { 10056 });
        czjj(StringTable2.ezih(936782925), new int[] { 10057 });
        czjj(StringTable2.ezih(936782939), new int[] { 10058 });
        czjj(StringTable2.ezih(936782929), new int[] { 10059 });
        // Between 10059 and 10078 the run is interleaved with lower values. 9679, 9632, 9650,
        // 9660, 9670 and 9687 stand where 10060, 10062, 10067, 10068, 10069 and 10071 would fall.
        czjj(StringTable2.ezih(936782959), new int[] { 9679 });
        czjj(StringTable2.ezih(936782949), new int[] { 10061 });
        czjj(StringTable2.ezih(936782963), new int[] { 9632 });
        czjj(StringTable2.ezih(936782857), new int[] { 10063 });
        czjj(StringTable2.ezih(936782855), new int[] { 10064 });
        czjj(StringTable2.ezih(936782876), new int[] { 10065 });
        czjj(StringTable2.ezih(936782890), new int[] { 10066 });
        czjj(StringTable2.ezih(936782887), new int[] { 9650 });
        czjj(StringTable2.ezih(936782909), new int[] { 9660 });
        czjj(StringTable2.ezih(936783307), new int[] { 9670 });
        czjj(StringTable2.ezih(936783297), new int[] { 10070 });
        czjj(StringTable2.ezih(936783327), new int[] { 9687 });
        czjj(StringTable2.ezih(936783317), new int[] { 10072 });
        czjj(StringTable2.ezih(936783331), new int[] { 10073 });
        czjj(StringTable2.ezih(936783353), new int[] { 10074 });
        czjj(StringTable2.ezih(936783351), new int[] { 10075 });
        czjj(StringTable2.ezih(936783245), new int[] { 10076 });
        czjj(StringTable2.ezih(936783259), new int[] { 10077 });
        czjj(StringTable2.ezih(936783249), new int[] { 10078 });
        // Registration order here does not follow the numbers. Codes 10088 through 10101 are
        // registered before 10081 through 10087, and this constructor never registers 10079 or
        // 10080.
        czjj(StringTable2.ezih(936882735), new int[] { 10088 });
        czjj(StringTable2.ezih(936882725), new int[] { 10089 });
        czjj(StringTable2.ezih(936882739), new int[] { 10090 });
        czjj(StringTable2.ezih(936883145), new int[] { 10091 });
        czjj(StringTable2.ezih(936883143), new int[] { 10092 });
        czjj(StringTable2.ezih(936883165), new int[] { 10093 });
        czjj(StringTable2.ezih(936883179), new int[] { 10094 });
        czjj(StringTable2.ezih(936883168), new int[] { 10095 });
        czjj(StringTable2.ezih(936883198), new int[] { 10096 });
        czjj(StringTable2.ezih(936883083), new int[] { 10097 });
        czjj(StringTable2.ezih(936883073), new int[] { 10098 });
        czjj(StringTable2.ezih(936883103), new int[] { 10099 });
        czjj(StringTable2.ezih(936883093), new int[] { 10100 });
        czjj(StringTable2.ezih(936883107), new int[] { 10101 });
        czjj(StringTable2.ezih(936783278), new int[] { 10081 });
        czjj(StringTable2.ezih(936783291), new int[] { 10082 });
        czjj(StringTable2.ezih(936783280), new int[] { 10083 });
        czjj(StringTable2.ezih(936783181), new int[] { 10084 });
        czjj(StringTable2.ezih(936783194), new int[] { 10085 });
        czjj(StringTable2.ezih(936783191), new int[] { 10086 });
        czjj(StringTable2.ezih(936783212), new int[] { 10087 });
        // Four lower codes (9827, 9830, 9829, 9824) come next. Then 9312 through 9321 rise by one
        // per call, and the main run picks up again at 10102.
        czjj(StringTable2.ezih(936783225), new int[] { 9827 });
        czjj(StringTable2.ezih(936783222), new int[] { 9830 });
        czjj(StringTable2.ezih(936783107), new int[] { 9829 });
        czjj(StringTable2.ezih(936783128), new int[] { 9824 });
        czjj(StringTable2.ezih(936783125), new int[] { 9312 });
        czjj(StringTable2.ezih(936783138), new int[] { 9313 });
        czjj(StringTable2.ezih(936783167), new int[] { 9314 });
        czjj(StringTable2.ezih(936783156), new int[] { 9315 });
        czjj(StringTable2.ezih(936783553), new int[] { 9316 });
        czjj(StringTable2.ezih(936783582), new int[] { 9317 });
        czjj(StringTable2.ezih(936783595), new int[] { 9318 });
        czjj(StringTable2.ezih(936783584), new int[] { 9319 });
        czjj(StringTable2.ezih(936783613), new int[] { 9320 });
        czjj(StringTable2.ezih(936783498), new int[] { 9321 });
        czjj(StringTable2.ezih(936783495), new int[] { 10102 });
        czjj(StringTable2.ezih(936783516), new int[] { 10103 });
        czjj(StringTable2.ezih(936783529), new int[] { 10104 });
        czjj(StringTable2.ezih(936783526), new int[] { 10105 });
        czjj(StringTable2.ezih(936783539), new int[] { 10106 });
        czjj(StringTable2.ezih(936783432), new int[] { 10107 });
        czjj(StringTable2.ezih(936783429), new int[] { 10108 });
        czjj(StringTable2.ezih(936783442), new int[] { 10109 });
        czjj(StringTable2.ezih(936783471), new int[] { 10110 });
        czjj(StringTable2.ezih(936783460), new int[] { 10111 });
        czjj(StringTable2.ezih(936783473), new int[] { 10112 });
        czjj(StringTable2.ezih(936783374), new int[] { 10113 });
        czjj(StringTable2.ezih(936783387), new int[] { 10114 });
        czjj(StringTable2.ezih(936783376), new int[] { 10115 });
        czjj(StringTable2.ezih(936783405), new int[] { 10116 });
        czjj(StringTable2.ezih(936783418), new int[] { 10117 });
        czjj(StringTable2.ezih(936783415), new int[] { 10118 });
        czjj(StringTable2.ezih(936783820), new int[] { 10119 });
        czjj(StringTable2.ezih(936783833), new int[] { 10120 });
        czjj(StringTable2.ezih(936783830), new int[] { 10121 });
        czjj(StringTable2.ezih(936783843), new int[] { 10122 });
        czjj(StringTable2.ezih(936783864), new int[] { 10123 });
        czjj(StringTable2.ezih(936783861), new int[] { 10124 });
        czjj(StringTable2.ezih(936783746), new int[] { 10125 });
        czjj(StringTable2.ezih(936783775), new int[] { 10126 });
        czjj(StringTable2.ezih(936783764), new int[] { 10127 });
        czjj(StringTable2.ezih(936783777), new int[] { 10128 });
        czjj(StringTable2.ezih(936783806), new int[] { 10129 });
        czjj(StringTable2.ezih(936783691), new int[] { 10130 });
        czjj(StringTable2.ezih(936783680), new int[] { 10131 });
        czjj(StringTable2.ezih(936783709), new int[] { 10132 });
        // Three lower codes (8594, 8596, 8597) sit where 10133 through 10135 would fall; the run
        // continues at 10136.
        czjj(StringTable2.ezih(936783722), new int[] { 8594 });
        czjj(StringTable2.ezih(936783719), new int[] { 8596 });
        czjj(StringTable2.ezih(936783740), new int[] { 8597 });
        czjj(StringTable2.ezih(936783625), new int[] { 10136 });
        czjj(StringTable2.ezih(936783622), new int[] { 10137 });
        czjj(StringTable2.ezih(936783635), new int[] { 10138 });
        czjj(StringTable2.ezih(936783656), new int[] { 10139 });
        czjj(StringTable2.ezih(936783653), new int[] { 10140 });
        czjj(StringTable2.ezih(936783666), new int[] { 10141 });
        czjj(StringTable2.ezih(936775887), new int[] { 10142 });
        czjj(StringTable2.ezih(936775876), new int[] { 10143 });
        czjj(StringTable2.ezih(936775889), new int[] { 10144 });
        czjj(StringTable2.ezih(936775918), new int[] { 10145 });
        czjj(StringTable2.ezih(936775931), new int[] { 10146 });
        czjj(StringTable2.ezih(936775920), new int[] { 10147 });
        czjj(StringTable2.ezih(936775821), new int[] { 10148 });
        czjj(StringTable2.ezih(936775834), new int[] { 10149 });
        czjj(StringTable2.ezih(936775831), new int[] { 10150 });
        czjj(StringTable2.ezih(936775852), new int[] { 10151 });
        czjj(StringTable2.ezih(936775865), new int[] { 10152 });
        czjj(StringTable2.ezih(936775862), new int[] { 10153 });
        czjj(StringTable2.ezih(936775747), new int[] { 10154 });
        czjj(StringTable2.ezih(936775768), new int[] { 10155 });
        czjj(StringTable2.ezih(936775765), new int[] { 10156 });
        czjj(StringTable2.ezih(936775778), new int[] { 10157 });
        czjj(StringTable2.ezih(936775807), new int[] { 10158 });
        czjj(StringTable2.ezih(936775796), new int[] { 10159 });
        // 10160 is skipped: the previous call registered 10159 and this one registers 10161.
        czjj(StringTable2.ezih(936775681), new int[] { 10161 });
        czjj(StringTable2.ezih(936775710), new int[] { 10162 });
        czjj(StringTable2.ezih(936775723), new int[] { 10163 });
        czjj(StringTable2.ezih(936775712), new int[] { 10164 });
        czjj(StringTable2.ezih(936775741), new int[] { 10165 });
        czjj(StringTable2.ezih(936776138), new int[] { 10166 });
        czjj(StringTable2.ezih(936776135), new int[] { 10167 });
        czjj(StringTable2.ezih(936776156), new int[] { 10168 });
        czjj(StringTable2.ezih(936776169), new int[] { 10169 });
        czjj(StringTable2.ezih(936776166), new int[] { 10170 });
        czjj(StringTable2.ezih(936776179), new int[] { 10171 });
        czjj(StringTable2.ezih(936776072), new int[] { 10172 });
        czjj(StringTable2.ezih(936776069), new int[] { 10173 });
        // This last registration uses 10174, the highest code the constructor passes; the lowest
        // is 32, from the first call.
        czjj(StringTable2.ezih(936776082), new int[] { 10174 });
    }

    /// <summary>
    /// Returns the instance built by the static constructor, so every call returns the same object.
    /// </summary>
    public static SymbolTable2 GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Casts the code to int before the inherited lookup, so in an unchecked context a value above
    /// int.MaxValue arrives as a negative number. The result is the Length of whatever the helper
    /// returns for that code, which bounds the index accepted by GetName(uint, int).
    /// </summary>
    public int GetLength(uint code)
    {
        return __n2a027f4b0aaf3d165d09e64c((int)code).Length;
    }

    /// <summary>
    /// Valid indexes run from 0 to GetLength(code) minus one. The indexer on the helper's result
    /// decides what happens outside that range.
    /// </summary>
    public string GetName(uint code, int index)
    {
        return __n2a027f4b0aaf3d165d09e64c((int)code)[index];
    }

    /// <summary>
    /// Goes through a different inherited helper than the indexed overload and returns that
    /// helper's string unchanged.
    /// </summary>
    public string GetName(uint code)
    {
        return __n2e83d474b8024e4453f12a64((int)code);
    }

    /// <summary>
    /// Reverse of GetName(uint, int). It reads the int at position index from the helper's result
    /// for the name and casts it to uint. In an unchecked context a negative stored value comes
    /// back large: -1 becomes 4294967295.
    /// </summary>
    public uint __n86bceacd70b3336f4fa4f2ae(string name, int index)
    {
        return (uint)__n94fcfe6c1ca5779ad89d4b52(name)[index];
    }

    /// <summary>
    /// Counts the entries the helper returns for a name. Together with the indexed overload above,
    /// this lets a caller walk every code stored for that name.
    /// </summary>
    public int GetLength(string name)
    {
        return __n94fcfe6c1ca5779ad89d4b52(name).Length;
    }

    /// <summary>
    /// Single-code form: casts the helper's int result to uint, the same way the indexed overload
    /// does.
    /// </summary>
    public uint __n86bceacd70b3336f4fa4f2ae(string name)
    {
        return (uint)__n84452f8b1019d10b35bd63a7(name);
    }
}
