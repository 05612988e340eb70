/// <summary>
/// Holds seven shared default factories, each a different subclass, plus a protected table of nine
/// decoded token names. ForDefaultType and ForFallbackType each build a new TypeKey2 or TypeKey for
/// the given type on every call.
/// </summary>
internal class SerializerFactory : Signature2
{
    /// <summary>
    /// These instances are created once when the class initializes and are shared by every caller.
    /// </summary>
    public static readonly SerializerFactory DefaultScalar = new DefaultProvider3();
    public static readonly SerializerFactory DefaultSequence = new LabelProvider14();
    public static readonly SerializerFactory DefaultMapping = new NamedRule2();
    public static readonly SerializerFactory DefaultAlias = new DisplayNameProvider7();
    public static readonly SerializerFactory DefaultTag = new ProviderNameSource();
    public static readonly SerializerFactory DefaultNode = new NameProvider6();
    public static readonly SerializerFactory DefaultRoot = new DisplayNameProvider4();
    protected static readonly string[] TokenNames = new string[] { StringDecoder2.GetString(1579334458), StringDecoder2.GetString(1579334606), StringDecoder2.GetString(1579334595), StringDecoder2.GetString(1579334614), StringDecoder2.GetString(1579334634), StringDecoder2.GetString(1579334648), StringDecoder2.GetString(1579334536), StringDecoder2.GetString(1579334559), StringDecoder2.GetString(1579334547) };
    public static SerializerFactory ForDefaultType(System.Type type)
    {
        return new TypeKey2(type);
    }
    public static SerializerFactory ForFallbackType(System.Type type)
    {
        return new TypeKey(type);
    }
}
