/// <summary>
/// A TextBuffer3 whose constructor passes its name straight to the base, plus a per-instance public
/// Value string that starts empty. It declares 36 static keys, each built once, during type
/// initialization, from StringDecoder2.GetString with an integer id. It also holds nine integer
/// fields and two boolean flags with fixed starting values, e.g. Number8 starts at 16 and both
/// flags start false. Static initializers run in textual order, so Key01 through Key30 are built
/// before the numbers and flags, and Key31 through Key36 after them. None of these fields is
/// readonly, so any caller can replace a key or change a value for the whole program.
/// </summary>
internal sealed class NamedTextKey : TextBuffer3
{
    public string Value = string.Empty;

    public NamedTextKey(string name) : base(name)
    {}

    public static NamedTextKey Key01 = new NamedTextKey(StringDecoder2.GetString(1579631017));

    public static NamedTextKey Key02 = new NamedTextKey(StringDecoder2.GetString(1580565930));

    public static NamedTextKey Key03 = new NamedTextKey(StringDecoder2.GetString(1580565922));

    public static NamedTextKey Key04 = new NamedTextKey(StringDecoder2.GetString(1579631031));

    public static NamedTextKey Key05 = new NamedTextKey(StringDecoder2.GetString(1579630677));

    public static NamedTextKey Key06 = new NamedTextKey(StringDecoder2.GetString(1579630690));

    public static NamedTextKey Key07 = new NamedTextKey(StringDecoder2.GetString(1579632241));

    public static NamedTextKey Key08 = new NamedTextKey(StringDecoder2.GetString(1579632136));

    public static NamedTextKey Key09 = new NamedTextKey(StringDecoder2.GetString(1579632270));

    public static NamedTextKey Key10 = new NamedTextKey(StringDecoder2.GetString(1579631004));

    public static NamedTextKey Key11 = new NamedTextKey(StringDecoder2.GetString(1579630900));

    public static NamedTextKey Key12 = new NamedTextKey(StringDecoder2.GetString(1579630604));

    public static NamedTextKey Key13 = new NamedTextKey(StringDecoder2.GetString(1579632287));

    public static NamedTextKey Key14 = new NamedTextKey(StringDecoder2.GetString(1579632169));

    public static NamedTextKey Key15 = new NamedTextKey(StringDecoder2.GetString(1579632230));

    public static NamedTextKey Key16 = new NamedTextKey(StringDecoder2.GetString(1579630617));

    public static NamedTextKey Key17 = new NamedTextKey(StringDecoder2.GetString(1579630632));

    public static NamedTextKey Key18 = new NamedTextKey(StringDecoder2.GetString(1579631060));

    public static NamedTextKey Key19 = new NamedTextKey(StringDecoder2.GetString(1579631075));

    public static NamedTextKey Key20 = new NamedTextKey(StringDecoder2.GetString(1579631089));

    public static NamedTextKey Key21 = new NamedTextKey(StringDecoder2.GetString(1579632178));

    public static NamedTextKey Key22 = new NamedTextKey(StringDecoder2.GetString(1579630850));

    public static NamedTextKey Key23 = new NamedTextKey(StringDecoder2.GetString(1579630644));

    public static NamedTextKey Key24 = new NamedTextKey(StringDecoder2.GetString(1579631045));

    public static NamedTextKey Key25 = new NamedTextKey(StringDecoder2.GetString(1579630812));

    public static NamedTextKey Key26 = new NamedTextKey(StringDecoder2.GetString(1579630831));

    public static NamedTextKey Key27 = new NamedTextKey(StringDecoder2.GetString(1579632365));

    public static NamedTextKey Key28 = new NamedTextKey(StringDecoder2.GetString(1579630841));

    public static NamedTextKey Key29 = new NamedTextKey(StringDecoder2.GetString(1579630721));

    public static NamedTextKey Key30 = new NamedTextKey(StringDecoder2.GetString(1579632307));

    public static int Number1 = 1;

    public static int Number2 = 2;

    public static int Number3 = 3;

    public static int Number4 = 1;

    public static int Number5 = 2;

    public static bool Flag1 = false;

    public static int Number6 = 0;

    public static int Number7 = 1;

    public static int Number8 = 16;

    public static int Number9 = 0;

    public static bool Flag2 = false;

    public static NamedTextKey Key31 = new NamedTextKey(StringDecoder2.GetString(1579632131));

    public static NamedTextKey Key32 = new NamedTextKey(StringDecoder2.GetString(1579630737));

    public static NamedTextKey Key33 = new NamedTextKey(StringDecoder2.GetString(1579630960));

    public static NamedTextKey Key34 = new NamedTextKey(StringDecoder2.GetString(1579630912));

    public static NamedTextKey Key35 = new NamedTextKey(StringDecoder2.GetString(1579630959));

    public static NamedTextKey Key36 = new NamedTextKey(StringDecoder2.GetString(1579630754));
}
