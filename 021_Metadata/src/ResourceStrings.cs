/// <summary>
/// Exposes twenty-six strings, each resolved by one StringTable.GetTagName call with a fixed
/// numeric key during the class's static initialization, so each lookup happens once rather than on
/// every read. The fields are public and not readonly, so assigning one changes what every later
/// reader sees while the type stays loaded. The names carry only an ordinal, so the key passed for
/// a field is the only way to tell which text it holds. If any lookup throws, the type initializer
/// fails and every later access to the class throws a TypeInitializationException.
/// </summary>
internal static class ResourceStrings
{
    public static string Text01 = StringTable.GetTagName(-510354639);
    public static string Text02 = StringTable.GetTagName(-510294390);
    public static string Text03 = StringTable.GetTagName(-510354686);
    public static string Text04 = StringTable.GetTagName(-510354667);
    public static string Text05 = StringTable.GetTagName(-510354712);
    public static string Text06 = StringTable.GetTagName(-510354691);
    public static string Text07 = StringTable.GetTagName(-510354734);
    public static string Text08 = StringTable.GetTagName(-510354777);
    public static string Text09 = StringTable.GetTagName(-510354764);
    public static string Text10 = StringTable.GetTagName(-510354807);
    public static string Text11 = StringTable.GetTagName(-510354785);
    public static string Text12 = StringTable.GetTagName(-510283012);
    public static string Text13 = StringTable.GetTagName(-510294645);
    public static string Text14 = StringTable.GetTagName(-510354837);
    public static string Text15 = StringTable.GetTagName(-510283024);
    public static string Text16 = StringTable.GetTagName(-510287349);
    public static string Text17 = StringTable.GetTagName(-510354828);
    public static string Text18 = StringTable.GetTagName(-510283063);
    public static string Text19 = StringTable.GetTagName(-510282983);
    public static string Text20 = StringTable.GetTagName(-510285461);
    public static string Text21 = StringTable.GetTagName(-510292577);
    public static string Text22 = StringTable.GetTagName(-510276465);
    public static string Text23 = StringTable.GetTagName(-510287269);
    public static string Text24 = StringTable.GetTagName(-510354870);
    public static string Text25 = StringTable.GetTagName(-510283035);
    public static string Text26 = StringTable.GetTagName(-510354860);
}
