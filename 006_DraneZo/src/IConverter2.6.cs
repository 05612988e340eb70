/// <summary>
/// Turns one ConversionInput into a ConversionResult in a single Convert call.
/// </summary>
internal interface IConverter2
{
    ConversionResult Convert(ConversionInput input);
}
