/*
 * Static lookups that turn a font type, cast to int, into a family id and into width, kerning and
 * metrics tables. Each lookup is a parallel array indexed by that same int value.
 */
using Aspose.Pcl.Font;

internal sealed class FontTables2
{
    /// <summary>
    /// All four arrays share one index per font type, so an entry here lines up with the same slot
    /// in the tables below.
    /// </summary>
    private static int[] familyIds;
    private static short[][] widthTables;
    private static short[][] kerningTables;
    private static short[][] metricsTables;

    public static int GetFamilyId(FontType fontType)
    {
        return familyIds[((int)fontType)];
    }
    public static short[] GetWidthTable(FontType fontType)
    {
        return widthTables[((int)fontType)];
    }
    public static short[] GetKerningTable(FontType fontType)
    {
        return kerningTables[((int)fontType)];
    }
    public static short[] GetMetricsTable(FontType fontType)
    {
        return metricsTables[((int)fontType)];
    }
}
