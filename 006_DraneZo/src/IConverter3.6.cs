/// <summary>
/// Turns a ConversionInput into a ConversionResult through its single Convert method.
/// </summary>
internal interface IConverter3
{
	ConversionResult Convert(ConversionInput input);
}
