/// <summary>
/// Abstract holder of six shared ObjectIdentifier constants, each built once from a string-table
/// entry when the class is first used. The protected constructor allows only derived types to
/// construct it.
/// </summary>
internal abstract class ShapeKeyProvider
{
    public static readonly ObjectIdentifier PrimaryKey = new ObjectIdentifier(StringTable.xjd(-301971754));

    public static readonly ObjectIdentifier SecondaryKey = new ObjectIdentifier(StringTable.xjd(-301971914));

    public static readonly ObjectIdentifier TertiaryKey = new ObjectIdentifier(StringTable.xjd(-301971946));

    public static readonly ObjectIdentifier QuaternaryKey = new ObjectIdentifier(StringTable.xjd(-301971850));

    public static readonly ObjectIdentifier QuinaryKey = new ObjectIdentifier(StringTable.xjd(-301971882));

    public static readonly ObjectIdentifier SenaryKey = new ObjectIdentifier(StringTable.xjd(-301971530));

    protected ShapeKeyProvider()
    {
    }
}
