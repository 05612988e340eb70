using DraneZo.Annotations;

namespace DraneZo.Annotations;

/// <summary>
/// Provides extensions for the <see cref="PrinterMarksKind"/> enumeration.
/// </summary>
public static class PrinterMarksKindExtensions
{
    /// <summary>
    /// Determines whether the specified enumeration by the specified flag is set.
    /// </summary>
    /// <param name="value">The enumeration to test.</param>
    /// <param name="flag">The flag to test.</param>
    /// <returns><c>true</c> if the flag is set; otherwise, <c>false</c>.</returns>
    public static bool HasFlagFast(this PrinterMarksKind value, PrinterMarksKind flag)
    {
        // The result is true if any bit of flag is set in value, so a multi-bit flag matches on
        // partial overlap, unlike Enum.HasFlag, which needs every bit.
        return (value & flag) != 0;
    }
}
