/// <summary>
/// Converter base that exposes shared instances of its subclasses, each created once when the type
/// is initialized. It also holds a nine-entry name table for subclasses and two factories that wrap
/// a Type in a new converter on every call.
/// </summary>
internal class Converter4 : BaseConverter
{
    public static readonly Converter4 TagNameConverterInstance = new TagNameProvider();

    public static readonly Converter4 LabelConverterInstance = new LabelSource();

    public static readonly Converter4 RleConverterInstance = new RleConverter();

    public static readonly Converter4 LzwConverterInstance = new LzwConverter();

    public static readonly Converter4 HuffmanConverterInstance = new HuffmanConverter();

    public static readonly Converter4 BzipConverterInstance = new SchemeNameProvider();

    public static readonly Converter4 RawConverterInstance = new RawConverter();

    /// <summary>
    /// Protected, so subclasses can index these names directly.
    /// </summary>
    protected static readonly string[] Names = new string[9] {
        StringTable5.Lookup(-843909246),
        StringTable5.Lookup(-843909226),
        StringTable5.Lookup(-843909221),
        StringTable5.Lookup(-843909202),
        StringTable5.Lookup(-843909198),
        StringTable5.Lookup(-843911100),
        StringTable5.Lookup(-843911084),
        StringTable5.Lookup(-843911065),
        StringTable5.Lookup(-843911061)
    };

    public static Converter4 FromType(System.Type typeT)
    {
        // Returns a new TypeKey each time, not a cached instance.
        return new TypeKey(typeT);
    }

    public static Converter4 FromTypeAlternate(System.Type typeT)
    {
        // Same as FromType but wraps the type in a ClassWrapper.
        return new ClassWrapper(typeT);
    }
}
