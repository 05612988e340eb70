/// <summary>
/// Holds one shared DefaultConverter, created once by the static constructor.
/// </summary>
internal sealed class DefaultValueConverter : ConverterBase
{
    internal static readonly DefaultConverter Converter;

    static DefaultValueConverter()
    {
        Converter = new DefaultConverter();
    }
}
