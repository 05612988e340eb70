/// <summary>
/// Creates encoders over a text run from an EOF flag, with or without encoder options.
/// </summary>
internal interface IEncoderFactory
{
	IEncoder CreateEncoder(ITextRun spos, bool useEof);
	IEncoder CreateEncoder(ITextRun spos, bool useEof, IEncoderOptions streamDecoder);
}
