/// <summary>
/// Logical right shifts. The long overload reinterprets the bits as ulong so zeros fill from the
/// left; for example, -1 shifted by 60 gives 15.
/// </summary>
internal static class ShiftExtensions
{
	internal static long UnsignedShiftRight(this long thisValue, int shiftAmount)
	{
		return (long)((ulong)thisValue >> shiftAmount);
	}
	internal static ulong UnsignedShiftRight(this ulong thisValue, int shiftAmount)
	{
		return thisValue >> shiftAmount;
	}
}
