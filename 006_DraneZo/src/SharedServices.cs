/// <summary>
/// Holds one ModifiedFlag, created at type initialization and returned by every GetService call.
/// </summary>
internal static class SharedServices
{
    private static IFlagged factory = new ModifiedFlag();

    public static IFlagged GetService()
    {
        return factory;
    }
}
