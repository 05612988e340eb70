using System.Runtime.CompilerServices;

/// <summary>
/// Unsigned right shift helpers.
/// </summary>
internal static class BitShiftExtensions
{
    /// <summary>
    /// Shifts it right unsigned.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="count">The count.</param>
    /// <returns>System.Int64.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static long ShiftRight(this long value, int count) => (long)((ulong)value >> count);

    /// <summary>
    /// Shifts it right unsigned.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="count">The count.</param>
    /// <returns>System.UInt64.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static ulong ShiftRight(this ulong value, int count) => value >> count;
}
