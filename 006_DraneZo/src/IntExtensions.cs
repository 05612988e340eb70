/// <summary>
/// Tests an int by clearing its lowest set bit.
/// </summary>
internal static class IntExtensions
{
    public static bool IsPowerOfTwo(this int value)
    {
        // 8 & 7 is 0, giving true; 6 & 5 is 4, giving false; 0 also gives true.
        return (value & (value - 1)) == 0;
    }
}
