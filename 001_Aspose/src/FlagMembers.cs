/// <summary>
/// Declares a root object identifier from a string-table entry and four identifiers derived from it
/// with ausj; RootOid is declared first, so it is set before the others use it.
/// </summary>
internal abstract class FlagMembers
{
    protected FlagMembers()
    {
    }

    public static readonly ObjectIdentifier RootOid = new ObjectIdentifier(StringTable.xjd(-301957272));

    public static readonly ObjectIdentifier FirstOid = RootOid.ausj(StringTable.xjd(-301957286));

    public static readonly ObjectIdentifier SecondOid = RootOid.ausj(StringTable.xjd(-301957296));

    public static readonly ObjectIdentifier ThirdOid = RootOid.ausj(StringTable.xjd(-301957298));

    public static readonly ObjectIdentifier FourthOid = RootOid.ausj(StringTable.xjd(-301957308));
}
