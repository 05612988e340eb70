/*
 * Holds the input and output byte arrays for a DeflateState encoder and wires the encoder to both
 * at construction, alongside public offset, position, bit-count, checksum and mode fields.
 */
namespace GalnoRas.Metadata.Internal
{
	internal sealed class CompressionBuffer
	{
		public byte[] InputBuffer;

		public byte[] OutputBuffer;

		public int InputOffset;

		public int Mode;

		public int OutputPosition;

		public int BitCount;

		public int Checksum;

		public DeflateState Encoder;

		public CompressionBuffer(int size, ChunkTransform transform, ChunkSink sink, int mode)
		{
			InputBuffer = new byte[size];
			// Adds ten bytes for each whole 32768 bytes of input plus one more block, e.g. size
			// 65536 gives 65536 + 3 * 10 = 65566.
			int outputSize = size + (size / 32768 + 1) * 5 * 2;
			OutputBuffer = new byte[outputSize];
			Encoder = new DeflateState();
			Encoder.dpl(transform, false);
			Encoder.dpa = OutputBuffer;
			Encoder.dow = InputBuffer;
			Mode = mode;
		}
	}
}
