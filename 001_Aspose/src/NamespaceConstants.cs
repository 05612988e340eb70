/// <summary>
/// Exposes two shared ObjectIdentifier values built once from table strings; the protected
/// constructor allows construction only through subclasses.
/// </summary>
internal abstract class NamespaceConstants
{
    public static readonly ObjectIdentifier FirstNamespace = new ObjectIdentifier(StringTable.xjd(-301970140));
    public static readonly ObjectIdentifier SecondNamespace = new ObjectIdentifier(StringTable.xjd(-301970173));

    protected NamespaceConstants()
    {
    }
}
