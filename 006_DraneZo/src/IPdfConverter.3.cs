/// <summary>
/// Declares a conversion from a ConversionSource to a ConversionResult.
/// </summary>
internal interface IPdfConverter
{
    ConversionResult Transform(ConversionSource source);
}
