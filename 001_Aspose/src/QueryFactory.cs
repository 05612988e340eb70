/// <summary>
/// Supplies a RandomSource3, reusing the one given unless it is null.
/// </summary>
internal static class QueryFactory
{
    public static RandomSource3 Create()
    {
        return new RandomSource3();
    }

    public static RandomSource3 Create(RandomSource3 c)
    {
        return c ?? Create();
    }
}
