internal static partial class PointerArithmetic
{
    /// <summary>
    /// Lowers minima[index] to the candidate when the candidate is smaller, comparing both as
    /// unsigned values.
    /// </summary>
    private static unsafe void UpdateMinimum(PointerArithmetic.NativePointer high, PointerArithmetic.NativePointer index, PointerArithmetic.NativePointer low, uint* minima)
    {
        // High is shifted five bits and added to low, e.g. high 2, low 3 gives 67.
        uint candidate = (uint)((high << 5) + low);

        *(int*)((nint)minima + (nint)((uint)index * 4ul)) = (int)System.Math.Min(*(uint*)((nint)minima + (nint)((uint)index * 4ul)), candidate);
    }

    private static unsafe PointerArithmetic.NativePointer ProcessSegment(byte* source, PointerArithmetic.NativePointer stride, PointerArithmetic.NativePointer row, PointerArithmetic.NativePointer limit)
    {
        // Start of the segment is the row's stored offset plus row times stride.
        PointerArithmetic.NativePointer offset = (PointerArithmetic.NativePointer)RowOffsets[(int)(uint)row] + row * stride;

        // Pinning keeps the pointer valid while hokh runs.
        fixed (byte* segment = &ByteBuffer[(int)(uint)offset])
        {
            // Row is capped at limit before being passed on.
            return hokh(segment, source, (PointerArithmetic.NativePointer)System.Math.Min((uint)row, (uint)limit));
        }
    }
}
