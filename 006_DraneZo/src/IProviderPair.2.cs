/// <summary>
/// Declares a pair exposing a stream transform and a byte processor.
/// </summary>
internal interface IProviderPair
{
    IStreamTransform GetLeftPart();
    IByteProcessor GetRightPart();
}
