internal static unsafe partial class MinimumUpdate
{
/// <summary>
/// Lowers the unsigned table entry at slot to row shifted left five plus column when smaller; row
/// 2, column 3 gives 67.
/// </summary>
private static unsafe void StoreMinimum(MinimumUpdate.NativePointer row, MinimumUpdate.NativePointer slot,
MinimumUpdate.NativePointer column, uint* table)
{uint candidate = (uint)((row << 5) + column); *((int*)table + (uint)slot) = (int)System.Math.Min(*((uint*)table + (uint)slot), candidate);}
}
