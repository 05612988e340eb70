/// <summary>
/// Converts a ConversionInput into an IChainableNode, in either direction.
/// </summary>
internal interface IConverter4
{
    IChainableNode Convert(ConversionInput input);
    IChainableNode ConvertBack(ConversionInput input);
}
