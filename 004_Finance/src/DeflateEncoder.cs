internal sealed partial class DeflateEncoder
{
	private DeflateEncoder.CompressionLevel mode;

	internal int[] literalBits = new int[1];

	internal int[] distanceBits = new int[1];

	internal int remaining;

	internal int tableSize;

	internal int tableIndex;

	internal int[] codeLengths;

	internal int lastBlock;

	internal dw treeBuilder = new dw();

	internal ZlibStream stream;

	internal int bitCount;

	internal int bitBuffer;

	internal int[] huffmanTables;

	internal byte[] window;

	internal int windowEnd;

	internal int readPosition;

	internal int writePosition;

	internal object checksumSource;

	internal uint checksum;

	internal mn codes = new mn();

	/// <summary>
	/// Allocates 4320 ints for the tables and a window of windowSize bytes, with windowEnd set to
	/// that size, so windowSize must not be negative or the allocation throws.
	/// </summary>
	internal DeflateEncoder(ZlibStream zlibStream, object checksumOwner, int windowSize)
	{
		stream = zlibStream;
		huffmanTables = new int[4320];
		window = new byte[windowSize];
		windowEnd = windowSize;
		checksumSource = checksumOwner;
		mode = DeflateEncoder.CompressionLevel.None;
		// dzg runs last, so it sees the stream, window, tables and checksum owner already set.
		dzg();
	}

	internal static readonly int[] borderOrder = new int[]
	{
		16,
		17,
		18,
		0,
		8,
		7,
		9,
		6,
		10,
		5,
		11,
		4,
		12,
		3,
		13,
		2,
		14,
		1,
		15
	};
}
