/*
 * A RecordBase3 built from a random source with 256 passed to the base, carrying a required eda
 * owner; a null owner throws.
 */
using System;

internal sealed class OwnedRecord : RecordBase3
{
	private readonly eda owner;

	public OwnedRecord(RandomSource3 random, eda owner)
		: base(random, 256)
	{
		this.owner = owner ?? throw new ArgumentNullException(StringTable.xjd(-301614120));
	}

	public eda GetOwner()
	{
		return owner;
	}
}
