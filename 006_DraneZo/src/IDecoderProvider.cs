/// <summary>
/// Creates an IDecoder for a given DecoderSource.
/// </summary>
internal interface IDecoderProvider
{
	IDecoder CreateDecoder(DecoderSource source);
}
