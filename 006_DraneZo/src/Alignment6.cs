/// <summary>
/// Each predefined field holds one shared instance of a subclass, created during type
/// initialization.
/// </summary>
internal class Alignment6 : BaseConverter
{
    #region Predefined instances

    /// <summary>
    /// Represents the default protocol instance.
    /// </summary>
    public static readonly Alignment6 DefaultProtocol = new DefaultProtocolImpl();

    /// <summary>
    /// Represents the strict protocol instance.
    /// </summary>
    public static readonly Alignment6 StrictProtocol = new DefaultNameProvider4();

    /// <summary>
    /// Represents the loose protocol instance.
    /// </summary>
    public static readonly Alignment6 LooseProtocol = new LooseProtocolImpl();

    /// <summary>
    /// Represents the legacy protocol instance.
    /// </summary>
    public static readonly Alignment6 LegacyProtocol = new NameProvider();

    /// <summary>
    /// Represents the extended protocol instance.
    /// </summary>
    public static readonly Alignment6 ExtendedProtocol = new ContentNameProvider();

    /// <summary>
    /// Represents the minimal protocol instance.
    /// </summary>
    public static readonly Alignment6 MinimalProtocol = new ConstantStringProvider();

    /// <summary>
    /// Represents the full protocol instance.
    /// </summary>
    public static readonly Alignment6 FullProtocol = new NameOperator();
    #endregion

    /// <summary>
    /// Static initializers run in textual order, so this array is still null while the predefined
    /// instances above are being built. Their constructors must not read it. The field is readonly,
    /// but its elements can still be replaced.
    /// </summary>
    protected static readonly string[] Names = new string[]
    {
        StringTable5.Lookup(-844767642),
        StringTable5.Lookup(-844174610),
        StringTable5.Lookup(-844174605),
        StringTable5.Lookup(-844220525),
        StringTable5.Lookup(-844463205),
        StringTable5.Lookup(-844186389),
        StringTable5.Lookup(-844175305)
    };
}
