/// <summary>
/// Translates a PixelFormat3 value by using its numeric value as an index into static forward and
/// reverse int arrays.
/// </summary>
internal sealed class LookupTables4
{
    private static int[] forwardMap;

    private static int[] reverseMap;

    public static int MapForward(PixelFormat3 exportId)
    {
        // A value outside the array bounds throws IndexOutOfRangeException.
        return forwardMap[(int)exportId];
    }

    public static int MapReverse(PixelFormat3 exportId)
    {
        return reverseMap[(int)exportId];
    }
}
