/*
 * Padding block whose bytes are read from a BlockSource through StreamUtil, or drawn from a
 * RandomSource3 for a requested length, and written under BlockKey.Padding by WriteContent.
 */
using System;

namespace Aspose.Cells;

internal sealed class EmbeddedData2 : BinaryWritable
{
	private readonly byte[] data;

	/// <summary>
	/// Shorthand for the two-argument constructor with owned set to true.
	/// </summary>
	internal EmbeddedData2(BlockSource source)
		: this(source, true)
	{
	}

	internal EmbeddedData2(BlockSource source, bool owned)
		: base(BlockKey.Padding, owned)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301791668));
		}
		data = StreamUtil.axgf(source);
	}

	public EmbeddedData2(int length, RandomSource3 random)
		: base(BlockKey.Padding, true)
	{
		// The random form needs a length of at least 1, and a non-null source.
		if (length < 1)
		{
			throw new ArgumentOutOfRangeException(StringTable.xjd(-301791303));
		}
		if (random == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301791306));
		}
		data = RandomSource3.bdvo(random, length);
	}

	public override void WriteContent(EncodingWriter writer)
	{
		writer.bbjf(bmcv(), BlockKey.Padding, data);
	}

	/// <summary>
	/// Returns the stored array itself, not a copy.
	/// </summary>
	internal byte[] GetData()
	{
		return data;
	}
}
