/*
 * Maps a numeric index to one of nine Binding zoom levels, and maps a zoom level to its
 * percentage. Together they give index 3 → Zoom75 → 75f. The two methods differ on unknown input:
 * the index lookup falls back to 100%, while the percentage lookup throws.
 */
using System;

/// <summary>
/// Converts between zoom levels and zoom percentages.
/// </summary>
internal static class ZoomConverter
{
    /// <summary>
    /// Returns the zoom level for the specified index; unknown indexes give 100%.
    /// </summary>
    public static Binding ZoomFromIndex(int index)
    {
        // Indexes 1 to 9 run from the smallest to the largest zoom, with 5 meaning 100%.
        switch (index)
        {
            case 1:
                return Binding.Zoom50;
            case 2:
                return Binding.Zoom62;
            case 3:
                return Binding.Zoom75;
            case 4:
                return Binding.Zoom87;
            case 5:
                return Binding.Zoom100;
            case 6:
                return Binding.Zoom112;
            case 7:
                return Binding.Zoom125;
            case 8:
                return Binding.Zoom150;
            case 9:
                return Binding.Zoom200;
            // Index 0, negative indexes and anything above 9 all give Zoom100, the same as index
            // 5.
            default:
                return Binding.Zoom100;
        }
    }

    /// <summary>
    /// Returns the percentage of the specified zoom level.
    /// </summary>
    public static float ZoomToPercent(Binding zoom)
    {
        // The fractional levels are exact halves, for example Zoom62 gives 62.5 and Zoom112 gives
        // 112.5.
        switch (zoom)
        {
            case Binding.Zoom50:
                return 50f;
            case Binding.Zoom62:
                return 62.5f;
            case Binding.Zoom75:
                return 75f;
            case Binding.Zoom87:
                return 87.5f;
            case Binding.Zoom100:
                return 100f;
            case Binding.Zoom112:
                return 112.5f;
            case Binding.Zoom125:
                return 125f;
            case Binding.Zoom150:
                return 150f;
            case Binding.Zoom200:
                return 200f;
            // Any Binding value other than the nine zoom levels reaches here and raises
            // ArgumentException.
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }
    }
}
