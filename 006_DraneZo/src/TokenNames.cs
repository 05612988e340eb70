/*
 * Maps integer codes to fixed display labels built once in the static constructor, and TryGetName
 * returns the label for a code or null when the code is unknown.
 */
using System.Collections.Generic;

internal sealed class TokenNames
{
    private static Dictionary<int, string> names;

    static TokenNames()
    {
        TokenNames.names = [];
        // Dictionary.Add throws on a repeated key, so each code may appear only once in this list,
        // or the static constructor fails and the type becomes unusable.
        names.Add(0, "0x000 - Unknown");
        names.Add(3, "0x003 - AddRows");
        names.Add(4, "0x004 - AddCols");
        names.Add(5, "0x005 - SetMatrix");
        names.Add(52, "0x034 - SetMeta");
        names.Add(4362, "0x112A - SetTableStyle");
        names.Add(4168, "0x1048 - SetAlignment");
        names.Add(16602, "0x40BA - SetBadge");
        names.Add(4113, "0x1011 - SetBlendMode");
        names.Add(4101, "0x1005 - SetBrushColor");
        names.Add(4140, "0x102C - SetBrushFgAlpha");
        names.Add(4116, "0x1014 - SetCellMargins");
        names.Add(4099, "0x003 - AddRows");
        names.Add(4197, "0x1065 - SetPenLine");
        names.Add(48, "0x030 - SetPenWidth");
        names.Add(4102, "0x1006 - SetBrushBgColor");
        names.Add(4297, "0x10C9 - SetColumnWidth");
        names.Add(16901, "0x005 - SetMatrix");
        names.Add(16686, "0x4116 - SetCellBgColor");
        names.Add(4148, "0x034 - SetMeta");
        names.Add(31402, "0x7AAA - SetCaption");
    }

    public static string TryGetName(int code)
    {
        // A code that is not in the table returns null instead of throwing, so callers must handle
        // a null label.
        if (TokenNames.names.ContainsKey(code))
        {
            return TokenNames.names[code];
        }

        return null;
    }
}
