/*
 * Groups long and int arrays for ticks, offsets, counts, sizes and indices, several object
 * accessors, and a decimal amount and a long stamp, each of which can be set with or without an
 * extra flag.
 */
namespace DraneZo
{
	internal interface IMeasureSet
	{
		long[] GetTicks();

		long[] GetOffsets();

		int[] GetCounts();

		long[] GetSizes();

		object GetTag();

		object GetState();

		object GetValue();

		long[] GetIndices();

		object GetOwner();

		void SetAmount(decimal p0);

		void SetStamp(long p0);

		void SetStamp(long p0, bool p1);

		void SetAmount(decimal p0, bool p1);

		decimal GetAmount();

		long GetStamp();
	}
}
