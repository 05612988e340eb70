/*
 * Single-method contract transforming a conversion source into a conversion result.
 */
#pragma warning disable 1591
internal interface IConverter4
{
	ConversionResult Transform(ConversionSource source);
}
