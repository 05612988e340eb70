/// <summary>
/// Implements IWordOps over a BinaryField, reporting the field's degree as Rank and its word length
/// as Size. Combine walks the bits of degree − 1 using the field's MultiplyRepeated and Multiply,
/// builds the result in a scratch buffer and then writes it to output.
/// </summary>
internal sealed class FieldInverter : IWordOps
{
	private readonly BinaryField field;

	private readonly int degree;

	private readonly int size;

	internal FieldInverter(BinaryField field)
	{
		this.field = field;
		degree = field.Degree();
		size = field.Length();
	}

	public int Rank
	{
		get
		{
			return degree;
		}
	}

	public int Size
	{
		get
		{
			return size;
		}
	}

	public void Combine(ulong[] input, int inputOffset, ulong[] output, int outputOffset)
	{
		int fieldDegree = degree;
		int wordCount = size;
		BinaryField binaryField = field;
		ulong[] result = new ulong[wordCount];
		ulong[] temp = new ulong[wordCount];
		try
		{
			BitSetHelper.CopyWords(wordCount, input, inputOffset, result, 0);
			int exponent = fieldDegree - 1;
			int steps = 1;
			// steps tracks the chain length: it doubles on each pass and grows by one on a set
			// bit, starting just below the top bit of exponent. For degree 163, exponent 162 gives
			// 1, 2, 5, 10, 20, 40, 81, 162.
			for (int bit = BitOperations.BitLength(exponent) - 2; bit >= 0; bit--)
			{
				binaryField.MultiplyRepeated(result, 0, steps, temp, 0);
				binaryField.Multiply(result, 0, temp, 0, result, 0);
				steps <<= 1;
				if (TestBit(exponent, bit))
				{
					binaryField.Multiply(result, 0, result, 0);
					binaryField.Multiply(result, 0, input, inputOffset, result, 0);
					steps++;
				}
			}
			binaryField.Multiply(result, 0, output, outputOffset);
		}
		finally
		{
			// FillWords runs over both scratch arrays even when a multiplication throws.
			BitSetHelper.FillWords(wordCount, result, 0);
			BitSetHelper.FillWords(wordCount, temp, 0);
		}
	}

	private static bool TestBit(int value, int bit)
	{
		return (value & (1 << bit)) != 0;
	}
}
