/// <summary>
/// State for one 16-coefficient block, plus the probability, count and cost tables selected by
/// block type.
/// </summary>
internal struct BlockEncoder
{
	public short[] coefficients;

	public int blockType;

	public int[][][] offsetTable;

	public int context;

	public int lastIndex;

	public byte[][][] probabilities;

	public long[][][] counts;

	/// <summary>
	/// The whole struct is reset to default before Configure picks the tables. The block then
	/// starts empty with lastIndex 0.
	/// </summary>
	public BlockEncoder(int start, int type, ByteSource2 source)
	{
		this = default(BlockEncoder);
		Configure(start, type, source);
		lastIndex = 0;
		coefficients = new short[0];
	}

	/// <summary>
	/// Writes one block set: an optional vector using context slot 8, then 16 table blocks, then
	/// two 2x2 grid planes. Each ctxIndex is the sum of two neighbour flags, so it is 0, 1 or 2.
	/// </summary>
	public static void EncodeBlock(MetricSet metrics, EncoderContext ctx)
	{
		int row;
		int col;
		int plane;
		BitStreamWriter writer = ctx.fclh();
		BlockEncoder encoder = new BlockEncoder(0, 1, ctx.fcll());
		int mode = ctx.fcll().cdnu()[ctx.fcnf()].__n686925330d459d290ed31a95();
		int segment = ctx.fcll().cdnu()[ctx.fcnf()].__n31312f9f91f0d2d8d779c746();
		ctx.fcno();
		long startBits = writer.GetBitPosition();
		// When mode is non-zero the vector goes first with type 1, and the table blocks then use
		// type 0 starting at position 1. Otherwise they use type 3 from position 0.
		if (mode != 0)
		{
			encoder.SetCoefficients(metrics.GetVector());
			int nonZero = WriteCoefficients(ctx.fclx()[8] + ctx.fclt()[8], encoder, writer);
			ctx.fclt()[8] = nonZero;
			ctx.fclx()[8] = nonZero;
			encoder.Configure(1, 0, ctx.fcll());
		}
		else
		{
			encoder.Configure(0, 3, ctx.fcll());
		}
		for (row = 0; row < 4; row++)
		{
			for (col = 0; col < 4; col++)
			{
				int ctxIndex = ctx.fclx()[col] + ctx.fclt()[row];
				// Blocks are taken in raster order, col + row * 4, and each result updates both
				// its column slot and its row slot.
				encoder.SetCoefficients(metrics.GetTable()[col + row * 4]);
				ctx.fclx()[col] = (ctx.fclt()[row] = WriteCoefficients(ctxIndex, encoder, writer));
			}
		}
		long lumaBits = writer.GetBitPosition();
		encoder.Configure(0, 2, ctx.fcll());
		// The plane steps by 2, so it uses slots 4-5 then 6-7. For example, plane 2, row 1, col 1
		// reads grid entry 7.
		for (plane = 0; plane <= 2; plane += 2)
		{
			for (row = 0; row < 2; row++)
			{
				for (col = 0; col < 2; col++)
				{
					int ctxIndex = ctx.fclx()[4 + plane + col] + ctx.fclt()[4 + plane + row];
					encoder.SetCoefficients(metrics.GetGrid()[plane * 2 + col + row * 2]);
					int nonZero = WriteCoefficients(ctxIndex, encoder, writer);
					ctx.fclt()[4 + plane + row] = nonZero;
					ctx.fclx()[4 + plane + col] = nonZero;
				}
			}
		}
		long endBits = writer.GetBitPosition();
		// The first count covers the vector and table blocks; the second covers the grid blocks.
		ctx.fclw(lumaBits - startBits);
		ctx.fcmc(endBits - lumaBits);
		ctx.fclf()[segment][mode] += ctx.fclv();
		ctx.fclf()[segment][2] += ctx.fcmb();
		ctx.fcnj();
	}

	/// <summary>
	/// Estimates the cost of the block without writing anything. An all-zero block costs only its
	/// first flag.
	/// </summary>
	public int EstimateBits(int ctxIndex)
	{
		int position = context;
		byte first = probabilities[position][ctxIndex][0];
		int[][][] table = offsetTable;
		int[] costs = table[position][ctxIndex];
		int bits = (ctxIndex == 0) ? ByteConversions.LookupShortTable(true, first) : 0;
		if (lastIndex < 0)
		{
			return ByteConversions.LookupShortTable(false, first);
		}
		while (position < lastIndex)
		{
			int level = System.Math.Abs(coefficients[position]);
			bits += CostCalculator.csez(costs, level);
			// Levels are clamped to 0, 1 or 2 to pick the cost row for the next position.
			int band = ((level >= 2) ? 2 : level);
			costs = table[position + 1][band];
			position++;
		}
		int lastLevel = System.Math.Abs(coefficients[position]);
		bits += CostCalculator.csez(costs, lastLevel);
		// An end flag is added only when the last non-zero coefficient comes before position 15.
		if (position < 15)
		{
			int nextBand = CodeTables2.ctem[position + 1];
			int bucket = ((lastLevel == 1) ? 1 : 2);
			byte probability = probabilities[nextBand][bucket][0];
			bits += ByteConversions.LookupShortTable(false, probability);
		}
		return bits;
	}

	public void Configure(int start, int type, ByteSource2 source)
	{
		blockType = type;
		probabilities = source.cdng().ggkl()[blockType];
		counts = source.cdng().ggkn()[blockType];
		offsetTable = source.cdng().ggkr()[blockType];
		context = start;
	}

	/// <summary>
	/// Updates statistics only, following the same token tree as WriteCoefficients. It returns 1 if
	/// any coefficient is non-zero, else 0.
	/// </summary>
	public int EncodeCoefficient(int ctxIndex)
	{
		int position = context;
		long[] stats = counts[position][ctxIndex];
		if (lastIndex < 0)
		{
			RecordBit(false, stats, 0L);
			return 0;
		}
		while (position <= lastIndex)
		{
			RecordBit(true, stats, 0L);
			int value;
			// The position has already advanced here, so ctem[position] selects the context of the
			// next coefficient.
			while ((value = coefficients[position++]) == 0)
			{
				RecordBit(false, stats, 1L);
				stats = counts[CodeTables2.ctem[position]][0];
			}
			RecordBit(true, stats, 1L);
			if (!RecordBit(System.Math.Abs(value) > 1, stats, 2L))
			{
				stats = counts[CodeTables2.ctem[position]][1];
			}
			else
			{
				value = System.Math.Abs(value);
				if (!RecordBit(value > 4, stats, 3L))
				{
					if (RecordBit(value != 2, stats, 4L))
					{
						RecordBit(value == 4, stats, 5L);
					}
				}
				else if (!RecordBit(value > 10, stats, 6L))
				{
					RecordBit(value > 6, stats, 7L);
				}
				else if (!RecordBit(value >= 35, stats, 8L))
				{
					RecordBit(value >= 19, stats, 9L);
				}
				else
				{
					RecordBit(value >= 67, stats, 10L);
				}
				stats = counts[CodeTables2.ctem[position]][2];
			}
		}
		// A block that runs through position 15 has no end flag to record.
		if (position < 16)
		{
			RecordBit(false, stats, 0L);
		}
		return 1;
	}

	public static void EncodeBlockFast(MetricSet metrics, EncoderContext ctx)
	{
		int row;
		int col;
		int plane;
		BlockEncoder encoder = default(BlockEncoder);
		ctx.fcno();
		if (ctx.fcll().cdnu()[ctx.fcnf()].__n686925330d459d290ed31a95() == 1)
		{
			encoder.Configure(0, 1, ctx.fcll());
			encoder.SetCoefficients(metrics.GetVector());
			int nonZero = encoder.EncodeCoefficient(ctx.fclx()[8] + ctx.fclt()[8]);
			ctx.fclx()[8] = nonZero;
			ctx.fclt()[8] = nonZero;
			encoder.Configure(1, 0, ctx.fcll());
		}
		else
		{
			encoder.Configure(0, 3, ctx.fcll());
		}
		for (row = 0; row < 4; row++)
		{
			for (col = 0; col < 4; col++)
			{
				int ctxIndex = ctx.fclx()[col] + ctx.fclt()[row];
				encoder.SetCoefficients(metrics.GetTable()[col + row * 4]);
				int nonZero = encoder.EncodeCoefficient(ctxIndex);
				ctx.fclx()[col] = nonZero;
				ctx.fclt()[row] = nonZero;
			}
		}
		encoder.Configure(0, 2, ctx.fcll());
		for (plane = 0; plane <= 2; plane += 2)
		{
			for (row = 0; row < 2; row++)
			{
				for (col = 0; col < 2; col++)
				{
					int ctxIndex = ctx.fclx()[4 + plane + col] + ctx.fclt()[4 + plane + row];
					encoder.SetCoefficients(metrics.GetGrid()[plane * 2 + col + row * 2]);
					int nonZero = encoder.EncodeCoefficient(ctxIndex);
					ctx.fclx()[4 + plane + col] = nonZero;
					ctx.fclt()[4 + plane + row] = nonZero;
				}
			}
		}
		ctx.fcnj();
	}

	/// <summary>
	/// Scans down from index 15, so values needs at least 16 entries. An all-zero block leaves
	/// lastIndex at -1.
	/// </summary>
	public void SetCoefficients(short[] values)
	{
		lastIndex = -1;
		for (int index = 15; index >= 0; index--)
		{
			if (values[index] != 0)
			{
				lastIndex = index;
				break;
			}
		}
		coefficients = values;
	}

	/// <summary>
	/// Writes the tokens: the first flag says whether anything is non-zero, and each non-zero level
	/// is followed by a raw sign bit and, before position 16, an end flag.
	/// </summary>
	private static int WriteCoefficients(int ctxIndex, BlockEncoder encoder, BitStreamWriter writer)
	{
		int position = encoder.context;
		byte[] probs = encoder.probabilities[position][ctxIndex];
		if (!writer.EncodeBit(encoder.lastIndex >= 0, probs[0]))
		{
			return 0;
		}
		while (position < 16)
		{
			int value = encoder.coefficients[position++];
			bool negative = value < 0;
			int level = (negative ? (-value) : value);
			if (!writer.EncodeBit(level != 0, probs[1]))
			{
				probs = encoder.probabilities[CodeTables2.ctem[position]][0];
				continue;
			}
			if (!writer.EncodeBit(level > 1, probs[2]))
			{
				probs = encoder.probabilities[CodeTables2.ctem[position]][1];
			}
			else
			{
				if (!writer.EncodeBit(level > 4, probs[3]))
				{
					if (writer.EncodeBit(level != 2, probs[4]))
					{
						writer.EncodeBit(level == 4, probs[5]);
					}
				}
				else if (!writer.EncodeBit(level > 10, probs[6]))
				{
					if (!writer.EncodeBit(level > 6, probs[7]))
					{
						// Levels 5 and 6 take one extra bit, and levels 7-10 take two. For
						// example, 8 writes false and then true.
						writer.EncodeBit(level == 6, 159);
					}
					else
					{
						writer.EncodeBit(level >= 9, 165);
						writer.EncodeBit((level & 1) == 0, 145);
					}
				}
				else
				{
					int mask;
					byte[] table;
					// Large levels are written as an offset in fixed bits: 11-18 use 3 bits, 19-34
					// use 4, 35-66 use 5, and 67 and above use 11. For example, 25 writes 6 as
					// 0110.
					if (level < 19)
					{
						writer.EncodeBit(false, probs[8]);
						writer.EncodeBit(false, probs[9]);
						level -= 11;
						mask = 4;
						table = CodeTables2.ctev;
					}
					else if (level < 35)
					{
						writer.EncodeBit(false, probs[8]);
						writer.EncodeBit(true, probs[9]);
						level -= 19;
						mask = 8;
						table = CodeTables2.ctew;
					}
					else if (level < 67)
					{
						writer.EncodeBit(true, probs[8]);
						writer.EncodeBit(false, probs[10]);
						level -= 35;
						mask = 16;
						table = CodeTables2.ctex;
					}
					else
					{
						writer.EncodeBit(true, probs[8]);
						writer.EncodeBit(true, probs[10]);
						level -= 67;
						mask = 1024;
						table = CodeTables2.ctey;
					}
					int index = 0;
					for (; mask != 0; mask >>= 1)
					{
						writer.EncodeBit((level & mask) != 0, table[index++]);
					}
				}
				probs = encoder.probabilities[CodeTables2.ctem[position]][2];
			}
			writer.EncodeDirectBit(negative);
			// A zero coefficient loops back without an end flag.
			if (position == 16 || !writer.EncodeBit(position <= encoder.lastIndex, probs[0]))
			{
				return 1;
			}
		}
		return 1;
	}

	/// <summary>
	/// Each counter packs the total count in its upper bits and the count of true bits in its low
	/// 16 bits.
	/// </summary>
	private bool RecordBit(bool bit, long[] stats, long index)
	{
		long value = stats[index];
		// When the total reaches 65535, both halves are halved with rounding. For example, 65535
		// and 100 become 32767 and 50; the mask drops the low half's carry.
		if (value >= 4294901760L)
		{
			value = stats[index] + 1L >> 1 & 2147450879L;
		}
		value += 65536L + System.Convert.ToInt32(bit);
		stats[index] = value;
		return bit;
	}
}
