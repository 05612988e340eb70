/*
 * Maps each FontPlacement value, used directly as an array index from 0 to 2, to a looked-up name
 * and a vertical offset.
 */
using Aspose.Pcl.Font;

internal sealed class FontPlacementInfo
{
    private static string[] names;

    private static int[] offsets;

    static FontPlacementInfo()
    {
        string[] array = new string[3];
        array[0] = StringTable5.Lookup(-844195830);
        array[1] = StringTable5.Lookup(-844731510);
        array[2] = StringTable5.Lookup(-844195813);
        names = array;
        // The offsets are -1, 0 and 1; the middle entry keeps the array's default of zero.
        int[] array2 = new int[3];
        array2[0] = -1;
        array2[2] = 1;
        offsets = array2;
    }

    public static string GetPlacementName(FontPlacement placement)
    {
        return names[(int)placement];
    }

    public static int GetPlacementOffset(FontPlacement placement)
    {
        return offsets[(int)placement];
    }
}
