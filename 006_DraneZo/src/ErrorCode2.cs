/// <summary>
/// Exposes three shared instances of its subclasses, created once when the class is first used,
/// together with a four-entry name table for subclasses and Wrap, which puts the given object into
/// a new atr instance on every call.
/// </summary>
internal class ErrorCode2 : BaseConverter
{
    public static readonly ErrorCode2 KindOne = new uzz();
    public static readonly ErrorCode2 KindTwo = new DefaultNameProvider3();
    public static readonly ErrorCode2 KindThree = new NamedExtension();

    protected static readonly string[] kindNames =
        new string[]
        {
            StringTable5.Lookup(-843929445), StringTable5.Lookup(-843929427), StringTable5.Lookup(-843929410),
            StringTable5.Lookup(-845085083)
        };

    public static ErrorCode2 Wrap(object value)
    {
        object wrapped = value;
        return new atr(wrapped);
    }
}
