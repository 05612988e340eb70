/*
 * Holds twelve shared ByteString keys, each built from a StringTable entry once, when the class is
 * first initialized. GetDefaultKeys returns four of them in a fixed order, which is Key03, Key04,
 * Key05, then Key01.
 */
using System.Collections.Generic;
internal static class KeyBindings
{
    public static readonly ByteString Key01 = new ByteString(StringTable.GetTagName(-510299118));
    public static readonly ByteString Key02 = new ByteString(StringTable.GetTagName(-510275914));
    public static readonly ByteString Key03 = new ByteString(StringTable.GetTagName(-510276606));
    public static readonly ByteString Key04 = new ByteString(StringTable.GetTagName(-510297117));
    public static readonly ByteString Key05 = new ByteString(StringTable.GetTagName(-510297097));
    public static readonly ByteString Key06 = new ByteString(StringTable.GetTagName(-510297146));
    public static readonly ByteString Key07 = new ByteString(StringTable.GetTagName(-510297125));
    public static readonly ByteString Key08 = new ByteString(StringTable.GetTagName(-510273892));
    public static readonly ByteString Key09 = new ByteString(StringTable.GetTagName(-510297178));
    public static readonly ByteString Key10 = new ByteString(StringTable.GetTagName(-510297167));
    public static readonly ByteString Key11 = new ByteString(StringTable.GetTagName(-510276455));
    public static readonly ByteString Key12 = new ByteString(StringTable.GetTagName(-510297156));

    /// <summary>
    /// Builds a new list on every call, so a caller can add or remove entries without affecting
    /// other callers. The ByteString instances inside the list are still the shared static ones.
    /// </summary>
    public static List<ByteString> GetDefaultKeys()
    {
        return new List<ByteString>
        {
            Key03, 
            Key04, 
            Key05, 
            Key01
        };
    }
}
