/// <summary>
/// Maps kinds 1, 2 and 3 to names from the string table and any other value to a fallback name.
/// Describe appends the number between two table strings, and IsValidKind accepts only 1 to 3. All
/// members are static.
/// </summary>
internal abstract class TypeKindHelper
{
    protected TypeKindHelper()
    {
    }

    public static string GetKindName(int kind)
    {
        switch (kind)
        {
            case 1:
                return StringTable.GetString(-301608267);
            case 2:
                return StringTable.GetString(-301608286);
            case 3:
                return StringTable.GetString(-301608291);
            default:
                return StringTable.GetString(-301438206);
        }
    }

    public static string Describe(int kind)
    {
        return GetKindName(kind) + StringTable.GetString(-301355190) + kind.ToString() + StringTable.GetString(-301355198);
    }

    public static bool IsValidKind(int kind)
    {
        if (kind >= 1 && kind <= 3) return true;
        return false;
    }
}
