/// <summary>
/// Converts a ConversionInput into a ConversionResult in a single call.
/// </summary>
internal interface IConverter2 {
	ConversionResult Convert(ConversionInput input);
}
