/*
 * Contract that exposes long and int arrays and opaque object handles, plus a Decimal amount and a
 * long offset, each with a plain setter and a setter that takes a check flag.
 */
using System;

internal interface IValueBuffer
{
	long[] GetTimestamps();

	long[] GetOffsets();

	int[] GetIndices();

	long[] GetSizes();

	object GetTag();

	object GetContext();

	object GetOwner();

	long[] GetCounters();

	object GetHandle();

	void SetAmount(Decimal amount);

	void SetOffset(long offset);

	void SetOffsetChecked(long offset, bool check);

	void SetAmountChecked(Decimal amount, bool check);

	Decimal GetAmount();

	long GetTotal();
}
