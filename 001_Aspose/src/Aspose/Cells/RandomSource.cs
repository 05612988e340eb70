/*
 * Hands out readers backed by one RandomNumberGenerator. The generator comes from
 * RandomNumberGenerator.Create() and is marked as owned, unless the caller supplies one; a null
 * generator throws.
 */
using System;
using System.Security.Cryptography;

namespace Aspose.Cells;

internal sealed class RandomSource : IIndexedReader
{
	private readonly RandomNumberGenerator generator;

	private readonly bool ownsGenerator;

	public RandomSource()
		: this(RandomNumberGenerator.Create(), true)
	{
	}

	public RandomSource(RandomNumberGenerator generator, bool ownsGenerator)
	{
		this.generator = generator ?? throw new ArgumentNullException(StringTable.xjd(-301846438));
		this.ownsGenerator = ownsGenerator;
	}

	/// <summary>
	/// Every reader gets the same generator and ownership flag, and only length differs, so all
	/// readers from one source draw from one generator.
	/// </summary>
	public IBlobReader GetReader(int length)
	{
		return new RandomSequence(generator, ownsGenerator, length);
	}

	private sealed class RandomSequence : IBlobReader
	{
		private readonly RandomNumberGenerator generator;

		private readonly bool ownsGenerator;

		private readonly int length;

		internal RandomSequence(RandomNumberGenerator generator, bool ownsGenerator, int length)
		{
			this.generator = generator;
			this.ownsGenerator = ownsGenerator;
			this.length = length;
		}
	}
}
