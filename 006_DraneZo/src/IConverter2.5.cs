/// <summary>
/// Single-method contract converting a ConverterInput into a ConvertedValue2.
/// </summary>
internal interface IConverter2
{
    ConvertedValue2 Convert(ConverterInput input);
}
