/// <summary>
/// Holds the input and output buffers and counters for one compression run. The output is sized as
/// the input plus ten bytes per started 32768-byte block, so 65536 gives 65536 + 3 * 10 = 65566,
/// and a CompressionStream5 is started and wired to both buffers.
/// </summary>
internal sealed class EncoderState
{
	public byte[] InputBuffer;

	public byte[] OutputBuffer;

	public int LiteralPosition;

	public int DictionarySize;

	public int MatchPosition;

	public int RepDistance;

	public int StateIndex;

	public CompressionStream5 Encoder;

	public EncoderState(int bufferSize, CompressionStrategy strategy, ksm options, int dictionarySize)
	{
		InputBuffer = new byte[bufferSize];
		int num = bufferSize + (bufferSize / 32768 + 1) * 5 * 2;
		OutputBuffer = new byte[num];
		Encoder = new CompressionStream5();
		Encoder.Start(strategy, false);
		Encoder.outputBuffer = OutputBuffer;
		Encoder.inputBuffer = InputBuffer;
		DictionarySize = dictionarySize;
	}
}
