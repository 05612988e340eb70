/// <summary>
/// Static registry of ObjectIdentifier constants. RootKey comes from a StringTable.xjd lookup, and
/// every ChildKey is RootKey.ausj applied to another looked-up string. Static fields initialize in
/// declaration order, so RootKey exists before any child is derived from it. ChildKey06 is the same
/// object as ChildKey05. ChildKey29 and ChildKey30 reuse the lookup numbers of ChildKey27 and
/// ChildKey28, so each pair is derived from identical strings. The class is abstract with a
/// protected constructor and has only static members, so it is used through its fields.
/// </summary>
internal abstract class PropertyKeys
{
    public static readonly ObjectIdentifier RootKey = new ObjectIdentifier(StringTable.xjd(-301983106));
    public static readonly ObjectIdentifier ChildKey01 = PropertyKeys.RootKey.ausj(StringTable.xjd(-300956589));
    public static readonly ObjectIdentifier ChildKey02 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301111621));
    public static readonly ObjectIdentifier ChildKey03 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301983124));
    public static readonly ObjectIdentifier ChildKey04 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301983143));
    public static readonly ObjectIdentifier ChildKey05 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301973721));
    public static readonly ObjectIdentifier ChildKey06 = PropertyKeys.ChildKey05;
    public static readonly ObjectIdentifier ChildKey07 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301983146));
    public static readonly ObjectIdentifier ChildKey08 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301983165));
    public static readonly ObjectIdentifier ChildKey09 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982792));
    public static readonly ObjectIdentifier ChildKey10 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982795));
    public static readonly ObjectIdentifier ChildKey11 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982814));
    public static readonly ObjectIdentifier ChildKey12 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301243701));
    public static readonly ObjectIdentifier ChildKey13 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301973720));
    public static readonly ObjectIdentifier ChildKey14 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301293011));
    public static readonly ObjectIdentifier ChildKey15 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301262335));
    public static readonly ObjectIdentifier ChildKey16 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982817));
    public static readonly ObjectIdentifier ChildKey17 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982828));
    public static readonly ObjectIdentifier ChildKey18 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982847));
    public static readonly ObjectIdentifier ChildKey19 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982722));
    public static readonly ObjectIdentifier ChildKey20 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982741));
    public static readonly ObjectIdentifier ChildKey21 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982752));
    public static readonly ObjectIdentifier ChildKey22 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982755));
    public static readonly ObjectIdentifier ChildKey23 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982774));
    public static readonly ObjectIdentifier ChildKey24 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982777));
    public static readonly ObjectIdentifier ChildKey25 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982916));
    public static readonly ObjectIdentifier ChildKey26 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982935));
    public static readonly ObjectIdentifier ChildKey27 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982938));
    public static readonly ObjectIdentifier ChildKey28 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982957));
    public static readonly ObjectIdentifier ChildKey29 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982938));
    public static readonly ObjectIdentifier ChildKey30 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982957));
    public static readonly ObjectIdentifier ChildKey31 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982968));
    public static readonly ObjectIdentifier ChildKey32 = PropertyKeys.RootKey.ausj(StringTable.xjd(-301982969));
    protected PropertyKeys()
    {
    }
}
