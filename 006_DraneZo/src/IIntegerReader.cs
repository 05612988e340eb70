/// <summary>
/// Reads long and int arrays and several object-valued parts, and writes decimal amounts or long
/// counts, each with an optional boolean flag. TakeAmount and TakeCount return a decimal and a
/// long.
/// </summary>
internal interface IIntegerReader
{
	long[] ReadCounts();
	long[] ReadReserves();
	int[] ReadFlags();
	long[] ReadTotals();
	object ReadSource();
	object ReadHost();
	object ReadLabel();
	long[] ReadSamples();
	object ReadOwner();
	void WriteAmount(decimal amount);
	void WriteCount(long count);
	void WriteCount(long count, bool flag);
	void WriteAmount(decimal amount, bool flag);
	decimal TakeAmount();
	long TakeCount();
}
